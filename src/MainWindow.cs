/*
 * Checks two kinds of number typed into the window: a personal number from which a birth date and
 * sex are read, and an eight-digit identification number with a mod-11 check digit. Each Overit
 * click handler normalises its text box, validates it and reports the result by colouring the box
 * (lime or red), filling an info label and, for the personal number, checking a sex radio button
 * and showing the date. The Reset methods clear that output, and the TextChanged handlers call
 * them, so any edit removes a result that no longer matches the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;

namespace RodneCisloAIC
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private enum Sex { Male, Female }
                
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears everything the personal-number check writes, including both radio buttons, so an
        /// earlier result never lingers next to a new one.
        /// </summary>
        private void ResetRC()
        {
            this.ERodneCislo.Background = Brushes.White;
            this.RBMuz.IsChecked = false;
            this.RBZena.IsChecked = false;
            this.LDatumNarozeni.Text = "";
            this.LInformaceRC.Text = "";
        }

        private void ResetIC()
        {
            this.EIC.Background = Brushes.White;
            this.LInformaceIC.Text = "";
        }

        /// <summary>
        /// Separators are stripped first, then the digit count picks the path: 9 digits means a
        /// pre-1954 number with no check digit, 10 digits means a full check, and more than 10
        /// digits is rejected.
        /// </summary>
        private void BtnOveritRodneCislo_Click(object sender, RoutedEventArgs e)
        {
            string Cislo = this.ERodneCislo.Text;
            Cislo = Cislo.Trim();
            // Slashes, backslashes and spaces anywhere in the text are removed one at a time, so
            // "780101/1230" becomes "7801011230".
            while (Cislo.IndexOf('/') > -1)
            {
                int Position = Cislo.IndexOf('/');
                Cislo = Cislo.Substring(0, Position) + Cislo.Substring(Position + 1, Cislo.Length - Position - 1);
            }
            while (Cislo.IndexOf('\\') > -1)
            {
                int Position = Cislo.IndexOf('\\');
                Cislo = Cislo.Substring(0, Position) + Cislo.Substring(Position + 1, Cislo.Length - Position - 1);
            }
            while (Cislo.IndexOf(' ') > -1)
            {
                int Position = Cislo.IndexOf(' ');
                Cislo = Cislo.Substring(0, Position) + Cislo.Substring(Position + 1, Cislo.Length - Position - 1);
            }
            if (!String.IsNullOrEmpty(Cislo))
            {
                long NumericValue;
                // NumberStyles.None accepts only the digits 0-9, with no sign, spaces or
                // separators; a run too long to fit in a long also fails here and gets the
                // digits-only message.
                if (Int64.TryParse(Cislo, System.Globalization.NumberStyles.None, null, out NumericValue))
                {
                    // Each later check overwrites Chyba, so when several checks fail, the last
                    // failing one supplies the message (month 13 with day 31 reports the day
                    // error).
                    int Rocnik = 0, Mesic = 0, Den = 0;
                    Sex Pohlavi = Sex.Male;
                    string Chyba = "";
                    if (Cislo.Length >= 9)
                    {
                        Rocnik = Convert.ToInt32(Cislo.Substring(0, 2));
                        Mesic = Convert.ToInt32(Cislo.Substring(2, 2));
                        Den = Convert.ToInt32(Cislo.Substring(4, 2));
                        // With 10 digits, a two-digit year up to 53 is read as 20xx and anything
                        // above as 19xx, so "54" gives 1954; a 20xx year beyond DateTime.Now.Year
                        // is an error.
                        if (Cislo.Length == 10)
                        {
                            if (Rocnik <= 53)
                            {
                                Rocnik = 2000 + Rocnik;
                                if (Rocnik > DateTime.Now.Year)
                                {
                                    Chyba = "Tento ročník ještě neexistuje";
                                }

                            }
                            else Rocnik = 1900 + Rocnik;
                        }
                        else if (Cislo.Length == 9)
                        {
                            if (Rocnik > 53)
                            {
                                Chyba = "Devítimístná rodná čísla byla přidělována do 31. 12. 1953";
                            }
                            Rocnik = 1900 + Rocnik;
                        }
                        else Rocnik = 0;
                        // Valid month pairs are 1-12 and 51-62, and also 21-32 and 71-82, which
                        // are the same months offset by 20.
                        if ((Mesic < 1) || ((Mesic > 12) && Mesic < 21) || ((Mesic > 32) && (Mesic < 51)) || ((Mesic > 62) && (Mesic < 71)) || (Mesic > 82))
                        {
                            Chyba = "Neplatné dvojčíslí měsíce";
                        }
                        // An offset of 50 or 70 marks a female number; for example, 55 means May
                        // and female, and 25 means May and male.
                        if ((Mesic >= 51 && Mesic <= 62) || (Mesic >= 71 && Mesic <= 82))
                        {
                            Pohlavi = Sex.Female;
                        }
                        else Pohlavi = Sex.Male;
                        if (Mesic >= 21 && Mesic <= 32)
                        {
                            Mesic = Mesic - 20;
                        }
                        else if (Mesic >= 51 && Mesic <= 62)
                        {
                            Mesic = Mesic - 50;
                        }
                        else if (Mesic >= 71 && Mesic <= 82)
                        {
                            Mesic = Mesic - 70;
                        }
                        // Months with 31 days accept days 1-31 and every other month value accepts
                        // 1-30; February is then narrowed to 1-29 below.
                        if (Mesic == 1 || Mesic == 3 || Mesic == 5 || Mesic == 7 || Mesic == 8 || Mesic == 10 || Mesic == 12)
                        {
                            if (Den < 1 || Den > 31)
                            {
                                Chyba = "Neplatné dvojčíslí dne";
                            }
                        }
                        else
                        {
                            if (Den < 1 || Den > 30)
                            {
                                Chyba = "Neplatné dvojčíslí dne";
                            }
                        }
                        if (Mesic == 2)
                        {
                            if (Den < 1 || Den > 29)
                            {
                                Chyba = "Neplatné dvojčíslí dne";
                            }
                        }
                        if (Mesic == 2 && Den == 29)
                        {
                            // 29 February is accepted only when the resolved year is a leap year.
                            if (Rocnik != 0 && !DateTime.IsLeapYear(Rocnik))
                            {
                                Chyba = "29. únor existuje pouze v přestupný rok";
                            }
                        }
                        if (Chyba == "")
                        {
                            this.ERodneCislo.Background = Brushes.White;
                            if (Pohlavi == Sex.Male)
                            {
                                this.RBMuz.IsChecked = true;
                            }
                            else
                            {
                                this.RBZena.IsChecked = true;
                            }
                            this.LDatumNarozeni.Text = "Datum narození:  " + Convert.ToString(Den) + ". " + Convert.ToString(Mesic) + ". ";
                            if (Rocnik != 0)
                            {
                                this.LDatumNarozeni.Text += Convert.ToString(Rocnik); 
                            }
                        }
                    }
                    else this.ResetRC();
                    // An error resets the output and shows only the message, so neither sex nor
                    // date appears next to it.
                    if (Chyba != "")
                    {
                        this.ResetRC();
                        this.LInformaceRC.Text = Chyba;
                        this.ERodneCislo.Background = Brushes.Red;
                    }
                    else if (Rocnik < 1954 && Cislo.Length == 9)
                    {
                        this.ERodneCislo.Background = Brushes.Lime;
                        this.LInformaceRC.Text = "Toto rodné číslo nemá kontrolní číslici, a tedy nelze ověřit (ani vyvrátit) jeho platnost";
                    }      
                    else if (Cislo.Length == 10)
                    {
                        bool Valid;
                        int SC = Convert.ToInt32(Cislo.Substring(9, 1));
                        // The check digit must equal the first nine digits mod 11, with a
                        // remainder of 10 requiring 0; for example, 780101123 % 11 = 10, so
                        // 7801011230 passes.
                        int ModRez = Convert.ToInt32(Cislo.Substring(0, 9)) % 11;
                        if (ModRez == 10)
                        {
                            Valid = SC == 0;
                        }
                        else Valid = SC == ModRez;
                        if (Valid)
                        {
                            this.ERodneCislo.Background = Brushes.Lime;
                            this.LInformaceRC.Text = "Toto rodné číslo má platný kontrolní součet a je formálně platné";
                        }
                        else
                        {
                            this.ERodneCislo.Background = Brushes.Red;
                            this.LInformaceRC.Text = "Toto rodné číslo nemá platný kontrolní součet a je neplatné";
                        }
                    }
                    else if (Cislo.Length > 10)
                    {
                        this.ResetRC();
                        this.ERodneCislo.Background = Brushes.Red;
                        this.LInformaceRC.Text = "Rodné číslo nemůže mít více než 10 číslic";
                    }
                }
                else
                {
                    this.ResetRC();
                    this.ERodneCislo.Background = Brushes.Red;
                    this.LInformaceRC.Text = "Rodné číslo se skládá pouze z číslic (a lomítka)";
                }
            }
            else
            {
                this.ResetRC();
            }
            // Keyboard focus goes back to the input after every check, so the user can type a
            // correction at once.
            this.ERodneCislo.Focus();
        }

        /// <summary>
        /// Any edit clears the earlier result, so the colour and labels always describe the current
        /// text.
        /// </summary>
        private void ERodneCislo_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ResetRC();
        }

        private void EIC_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ResetIC();
        }

        private void MainWindow1_Initialized(object sender, EventArgs e)
        {
            // The radio buttons only display the sex found by the check; turning off hit testing
            // stops the user from clicking them.
            this.RBMuz.IsHitTestVisible = false;
            this.RBZena.IsHitTestVisible = false;
            this.ERodneCislo.Focus();
        }

        /// <summary>
        /// Only spaces are stripped here, so any other separator makes the digits-only test fail.
        /// </summary>
        private void BtnOveritIC_Click(object sender, RoutedEventArgs e)
        {
            string Cislo = this.EIC.Text;
            Cislo = Cislo.Trim();
            while (Cislo.IndexOf(' ') > -1)
            {
                int Position = Cislo.IndexOf(' ');
                Cislo = Cislo.Substring(0, Position) + Cislo.Substring(Position + 1, Cislo.Length - Position - 1);
            }
            if (!String.IsNullOrEmpty(Cislo))
            {
                long NumericValue;
                if (Int64.TryParse(Cislo, System.Globalization.NumberStyles.None, null, out NumericValue))
                {
                    // Any length other than 8 digits is rejected before the checksum is computed.
                    if (Cislo.Length == 8)
                    {
                        int i;
                        int Soucet = 0;
                        // The first seven digits are weighted 8 down to 2; for 25596641 this gives
                        // 16+35+30+45+24+18+8 = 176.
                        for (i = 0; i <= 6; ++i)
                        {
                            Soucet += Convert.ToInt32(Cislo[i].ToString()) * (8 - i);
                        }
                        int ModRez = Soucet % 11;
                        bool Valid;
                        int SC = Convert.ToInt32(Cislo[7].ToString());
                        // Remainder 0 or 10 requires check digit 1, remainder 1 requires 0, and
                        // otherwise 11 minus the remainder; 176 % 11 = 0, so 25596641 ends
                        // correctly in 1.
                        if (ModRez == 0 || ModRez == 10)
                        {
                            Valid = SC == 1;
                        }
                        else if (ModRez == 1)
                        {
                            Valid = SC == 0;
                        }
                        else Valid = SC == 11 - ModRez;
                        if (Valid)
                        {
                            this.LInformaceIC.Text = "Toto identifikační číslo má platný kontrolní součet a je formálně platné";
                            this.EIC.Background = Brushes.Lime;
                        }
                        else
                        {
                            this.LInformaceIC.Text = "Toto identifikační číslo nemá platný kontrolní součet a je neplatné";
                            this.EIC.Background = Brushes.Red;
                        }
                    }
                    else
                    {
                        this.ResetIC();
                        this.EIC.Background = Brushes.Red;
                        this.LInformaceIC.Text = "Identifikační číslo má 8 číslic";
                    } 
                }
                else
                {
                    this.ResetIC();
                    this.EIC.Background = Brushes.Red;
                    this.LInformaceIC.Text = "Identifikační číslo se skládá pouze z číslic";
                }
            }
            else
            {
                this.ResetIC();
            }
        }

        private void WebLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens a fixed web address through the shell when the link text is clicked.
            Process.Start("http://www.author-site.example/?pg=1&pid=6&lng=cs");
        }
    }
}
