using System.Windows.Media;

namespace SyvoMex.Model.UI
{
    /// <summary>
    /// Colour of a theme, stored as its four channels so that it can be written to and read from JSON
    /// </summary>
    public class Color
    {
        /// <summary>
        /// Alpha channel
        /// </summary>
        public byte A { get; set; }

        /// <summary>
        /// Red channel
        /// </summary>
        public byte R { get; set; }

        /// <summary>
        /// Green channel
        /// </summary>
        public byte G { get; set; }

        /// <summary>
        /// Blue channel
        /// </summary>
        public byte B { get; set; }

        /// <summary>
        /// Opaque black
        /// </summary>
        public Color()
        {
            A = 255;
        }

        /// <summary>
        /// Colour from its channels, in the order A, R, G, B
        /// </summary>
        public Color(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public Color(Color color)
        {
            A = color.A;
            R = color.R;
            G = color.G;
            B = color.B;
        }

        /// <summary>
        /// Solid brush of this colour
        /// </summary>
        public SolidColorBrush getBrush()
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(A, R, G, B));
        }
    }
}
