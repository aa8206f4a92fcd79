// Stand-in for Prism's XAML namespace: lets App.xaml (014) name <prism:PrismApplication> by the library's xmlns.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]
