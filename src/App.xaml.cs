using System.Windows;

namespace BB_Stats_Downloader
{
    public partial class App : Application
    {
    }
}
