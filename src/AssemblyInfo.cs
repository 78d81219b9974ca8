using System.Reflection;

[assembly: AssemblyTitle("Lunch Picker")]
[assembly: AssemblyCompany("Welvevio")]
[assembly: AssemblyVersion("1.0.0.0")]
