using System.Windows;

namespace DbOptimize {
  public partial class App : Application {
  }
}
