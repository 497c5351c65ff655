/*
 * Slider whose drag tooltip shows the value as a clock time instead of a number, for example 3725
 * seconds as 01:02:05; fractional seconds are dropped.
 */
using System;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AnalizaNagrań
{
    public class FormattedSlider : Slider
    {
        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            // The base call runs first so the formatted text replaces the content the base slider
            // puts in its tooltip.
            base.OnThumbDragStarted(e);
            FormatAutoToolTipContent();
        }
        protected override void OnThumbDragDelta(DragDeltaEventArgs e)
        {
            base.OnThumbDragDelta(e);

            FormatAutoToolTipContent();
        }
        private void FormatAutoToolTipContent()
        {
            AutoToolTip.Content = TimeSpan.FromSeconds(Value).ToString(@"hh\:mm\:ss");
        }
        private ToolTip autoToolTip;

        private ToolTip AutoToolTip
        {
            get
            {
                if (autoToolTip == null)
                {
                    // The base Slider keeps its tooltip in a private field, read here by
                    // reflection and cached once found.
                    var fieldInfo = typeof(Slider).GetField("_autoToolTip", BindingFlags.NonPublic | BindingFlags.Instance);
                    autoToolTip = fieldInfo.GetValue(this) as ToolTip;
                }
                return autoToolTip;
            }
        }
    }
}
