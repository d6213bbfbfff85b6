using System.Data.Linq.Mapping;
using System.Linq;
using Xunit;

namespace AnimeVision.Tests
{
    public class MappingTests
    {
        /// <summary>
        /// CreateDatabase scrive ON DELETE dalla DeleteRule del lato padre: ogni regola del lato chiave esterna deve starci anche
        /// </summary>
        [Fact]
        public void ParentSideCarriesEachDeleteRule()
        {
            MetaModel Modello = new AttributeMappingSource().GetModel(typeof(DBDataContext));
            // Only the foreign-key side is checked, so a parent rule with no matching child rule
            // still passes.
            var Regole = Modello.GetTables().SelectMany(t => t.RowType.Associations)
                .Where(a => a.IsForeignKey && a.DeleteRule != null).ToList();

            // Guards against passing with nothing checked if no rule is mapped.
            Assert.NotEmpty(Regole);
            foreach (MetaAssociation a in Regole)
                Assert.True(a.OtherMember != null && a.DeleteRule == a.OtherMember.Association.DeleteRule, a.ThisMember.Name + " " + a.DeleteRule);
        }
    }
}
