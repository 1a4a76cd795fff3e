using System;
using System.Reflection;

namespace TasarimSpektrum_2.DataProviders
{
    class AboutDataProvider
    {
        public string Title
        {
            get;
            set;
        }
        public string Product
        {
            get;
            set;
        }

        public string Company
        {
            get;
            set;
        }

        public string Copyright
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public String Version
        {
            get;
            set;
        }

        public AboutDataProvider()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Each lookup takes element [0] of the attribute array, so the assembly must carry all
            // five of these attributes or the constructor throws IndexOutOfRangeException.
            AssemblyTitleAttribute title = (AssemblyTitleAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false)[0];
            AssemblyProductAttribute product = (AssemblyProductAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false)[0];
            AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false)[0];
            AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false)[0];
            AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false)[0];
            // The version comes from the assembly name rather than an attribute; ToString gives
            // its dotted form, such as 1.2.3.4.
            Version version = assembly.GetName().Version;

            Title = title.Title;
            Product = product.Product;
            this.Version = version.ToString();
            Copyright = copyright.Copyright.ToString();
            Company = company.Company;
            Description = description.Description;
        }
    }
}
