using System.Collections.Generic;
using OxyPlot;

namespace TasarimSpektrum_2.ViewModels
{
    /// <summary>
    /// Holds one named series of (X, Y) number pairs for charting. The list is kept by reference,
    /// not copied, so later changes to it show up in the series.
    /// </summary>
    public class GraphViewModel
    {
        public string SeriesName
        {
            get;
            set;
        }

        public List<KeyValuePair<double, double>> SeriesData
        {
            get;
            set;
        }

        /// <summary>
        /// İstediğimiz isimde datalardan çizim yapabilmemiz için kullanılan bir class'tır.
        /// </summary>
        /// <param name="name">Çizginin ismi</param>
        /// <param name="data">X ve Y Eksenlerindeki çizginin/noktaların isimleri ve Y eksenindeki değeri</param>
        public GraphViewModel(string name, List<KeyValuePair<double, double>> data)
        {
            this.SeriesName = name;
            this.SeriesData = data;
        }
    }
}
