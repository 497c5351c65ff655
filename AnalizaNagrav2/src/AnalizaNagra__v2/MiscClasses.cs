using System;
using System.Windows.Controls;
using System.Windows;
using System.Threading;
using Microsoft.Win32;

namespace AnalizaNagrań_v2
{          
    public class UpdatePlayerState
    {
        public enum StateOptions
        {
            Media_ready = 1,
            Playing = 2,
            Paused = 3,
            Stopped = 4
        }

        private static MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;

        public static void UpdatePlayerStateLabel(MediaElement player,
                                                  Label label,
                                                  StateOptions option,
                                                  Slider slider)
        {
            if(player.Source == null) { }
            else switch (option)
                {
                    case StateOptions.Media_ready:
                        {
                            label.Content = "Wideo gotowe";
                            break;
                        }

                    case StateOptions.Playing:
                        {
                            label.Content = "Odtwarzanie";
                            player.SpeedRatio = 1;

                            player.Play();
                            Thread.Sleep(10);
                            player.SpeedRatio = slider.Value;
                            break;
                        }

                    case StateOptions.Paused:
                        {
                            label.Content = "Pauza";
                            player.Pause();
                            break;
                        }

                    case StateOptions.Stopped:
                        {
                            label.Content = "Stop";
                            player.Stop();

                            mainWindow.ResetPositionBar();
                            break;
                        }
                }
        }
    }

    public static class UpdateTable
    {
        public static void AddData(DataGrid dataGrid, int counter)
        {   
            dataGrid.Items.Refresh();
            dataGrid.Focus();
            dataGrid.CurrentCell = new DataGridCellInfo(dataGrid.Items[counter], dataGrid.Columns[1]);
            dataGrid.SelectedItem = dataGrid.Items[counter];

            // Trigger BeginEdit method
            
            dataGrid.BeginEdit();
        }
    }

    public class App : Application
    {
        /// <summary>
        /// Klasa App stworzona z pliku XAML, oraz dodana metoda Main
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }

    public class InitializePlayer
    {
        private readonly MainWindow Form;
        public InitializePlayer() => Form = (MainWindow)Application.Current.Windows[0];

        public void InitializePlayerProperties()
        {
            Form.speedSlider.Value = 1;
            Form.volumeSlider.Value = 1;
            Form.positionBar.Minimum = 0;
        }
    }

    public class MediaPath
    {
        /// <summary>
        /// Otwiera okno dialogowe i wybiera plik
        /// </summary>
        /// <returns>Uri do wybranego pliku, str</returns>
        public static Uri GetMediaPath()
        {
            //Otwieranie nowego okna wyboru pliku
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Video Files|*.mp4;*.avi;*.mpeg;*.flv"
                         + ";*.mkv;*.mov;*.wmv |All|*.*",
                FilterIndex = 1
            };

            if (openFileDialog.ShowDialog() == true)
                { return new Uri(openFileDialog.FileName); }
            else return null;
        }
    }
}
