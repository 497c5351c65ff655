/*
 * While the software is not activated, rejects media longer than the trial limit in seconds,
 * showing a notice and clearing the player's source.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AnalizaNagrań_v2.Classes.Licensing_classes
{
    public class TrialCheck
    {
        public static void CheckIfTrial(MediaElement mPlayer, int trialLimit)
        {
            if (!Activation.Activated)
            {
                // NaturalDuration has a TimeSpan only after the media has opened; called earlier,
                // this throws.
                if (mPlayer.NaturalDuration.TimeSpan.TotalSeconds > trialLimit)
                {
                    MessageBox.Show("Używasz wersji demonstracyjnej produktu Analiza Nagrań. Możesz otwierać " +
                                    "nagrania niedłuższe niż 3 minuty.", "Wersja Trial");
                    mPlayer.Source = null;
                }
            }
        }
    }
}
