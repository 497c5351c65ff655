/*
 * Takes a serial key and user name and passes them to Activation.ActivateSoftware; WasActivated is
 * true after Activate and false after Cancel, which also closes the window and then shows a
 * demo-version notice.
 */
using AnalizaNagrań_v2.Classes;
using MySql.Data.MySqlClient;
using System.Windows;

namespace AnalizaNagrań_v2
{
    public partial class ActivationWindow : Window
    {
        public bool WasActivated { get; set; }
        public ActivationWindow()
        {
            InitializeComponent();
            WasActivated = false;
            serialKeyTextBox.Focus();
        }

        private void activateButton_Click(object sender, RoutedEventArgs e)
        {
            Activation.ActivateSoftware(serialKeyTextBox.Text, userNameTextBox.Text);
            // Set once ActivateSoftware returns, whatever it did with the key.
            WasActivated = true;
            Close();
        }

        private void cancleButton_Click(object sender, RoutedEventArgs e)
        {
            WasActivated = false;
            Close();
            MessageBox.Show("Używasz wersji demonstracyjnej produktu Analiza Nagrań. Możesz otwierać nagrania niedłuższe niż 3 minuty.", "Wersja Demo");
        }


    }
}
