/*
 * Gets and sets the source and stretch mode of an Image control. Each method gets the control by
 * evaluating the first parameter through the Script rather than looking it up by name. The getter
 * pushes its result onto the script stack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AnimeVision.Script
{
    public class ImageDerived
    {
        internal static void InterpretaGetImageSource(string[] Parametri, Script s)
        {
            Image img = (Image)s.ExecuteIfOperation(Parametri[0]);
            s.Stack.Push(img.Source);
        }
        internal static void InterpretaSetImageSource(string[] Parametri, Script s)
        {
            Image img = (Image)s.ExecuteIfOperation(Parametri[0]);
            // A second parameter that is itself an instruction must evaluate to an ImageSource;
            // any other text is taken as a file path.
            if (Istruzione.IsIstruzione(Parametri[1]))
                img.Source = (ImageSource)s.ExecuteIfOperation(Parametri[1]);
            else
            {
                // The whole file is copied into memory and the stream is closed before decoding,
                // so the bitmap reads from a MemoryStream and not from the open file.
                FileStream fileStream = new FileStream(Parametri[1], FileMode.Open, FileAccess.Read); //leggo l'immagine .jpg
                byte[] bytes = new byte[fileStream.Length]; //creo l'array
                fileStream.Read(bytes, 0, Convert.ToInt32(fileStream.Length)); //leggo il contenuto
                fileStream.Close(); //chiudo l'accesso al file
                BitmapImage bitMapImage = new BitmapImage(); //creo il BitMap
                bitMapImage.BeginInit(); bitMapImage.StreamSource = new MemoryStream(bytes); bitMapImage.EndInit(); //creo lo Stream
                img.Source = bitMapImage; //imposto come source dell'image control
            }
        }
        internal static void InterpretaSetImageStretchMode(string[] Parametri, Script s)
        {
            Image img = (Image)s.ExecuteIfOperation(Parametri[0]);
            // Only fill, none and uniform are handled; other values keep the current Stretch.
            switch (Parametri[1])
            {
                case "fill":
                    img.Stretch = Stretch.Fill;
                    break;
                case "none":
                    img.Stretch = Stretch.None;
                    break;
                case "uniform":
                    img.Stretch = Stretch.Uniform;
                    break;
            }
        }
    }
}
