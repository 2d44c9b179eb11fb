using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace ScatterSeries
{
    public partial class App : Application
    {
    }
}
