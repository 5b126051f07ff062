using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Busy indicator: a broken ring that turns while started.
    /// </summary>
    public class CircularProgress : UserControl
    {
        private const double D_SIZE = 40;
        private const double D_TURN_SECONDS = 1;

        private readonly Ellipse m_ring = new Ellipse();
        /// <summary>
        /// The pivot (20, 20) is the centre of the 40-unit ring, so it turns in place.
        /// </summary>
        private readonly RotateTransform m_rotation = new RotateTransform(0, D_SIZE / 2, D_SIZE / 2);

        /// <summary>
        /// True from Start until Stop: the ring is turning.
        /// </summary>
        public bool BStartedState { get; private set; }

        public CircularProgress()
        {
            m_ring.Width = D_SIZE;
            m_ring.Height = D_SIZE;
            m_ring.StrokeThickness = 4;
            // Dashes are measured in stroke thicknesses: 6 × 4 gives 24-unit dashes and 3 × 4
            // gives 12-unit gaps.
            m_ring.StrokeDashArray = new DoubleCollection { 6, 3 };
            m_ring.Stroke = Brushes.Gray;
            m_ring.RenderTransform = m_rotation;
            Content = m_ring;
        }

        public void setColor(Brush brush)
        {
            m_ring.Stroke = brush;
        }

        public void Start()
        {
            DoubleAnimation turn = new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(D_TURN_SECONDS)))
            {
                RepeatBehavior = RepeatBehavior.Forever
            };
            // BeginAnimation replaces any running animation, so calling Start twice does not stack
            // turns.
            m_rotation.BeginAnimation(RotateTransform.AngleProperty, turn);
            BStartedState = true;
        }

        public void Stop()
        {
            // Removing the animation returns the angle to its base value of 0.
            m_rotation.BeginAnimation(RotateTransform.AngleProperty, null);
            BStartedState = false;
        }
    }
}
