using AnimeVision.Generic;
using AnimeVision.Script;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmMain.xaml
    /// </summary>
    public partial class frmMain : Window
    {
    }
}
