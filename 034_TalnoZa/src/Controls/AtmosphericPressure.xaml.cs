/*
 * Once InitializeComponent has built the XAML elements, gives the atmosphericPressure element a
 * number format that shows five decimal digits.
 */
using System.Globalization;

namespace TalnoZa.Controls
{
    public partial class AtmosphericPressure
    {
        public AtmosphericPressure()
        {
            InitializeComponent();
            this.atmosphericPressure.NumberFormatInfo = new NumberFormatInfo
            {
                NumberDecimalDigits = 5
            };
        }
    }
}
