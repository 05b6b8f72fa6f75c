using System.Windows;

namespace RodneCislo
{
    /// <summary> Interaction logic for App.xaml </summary>
    public partial class App : Application
    {
    }
}
