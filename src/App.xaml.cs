using System.Windows;

namespace ThirdOrderIntercept
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
	}
}
