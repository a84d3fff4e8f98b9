// Stand-in for the common controls library's DateSelector: a date picker.
using System.Windows.Forms;

namespace L2.CommonControls
{
    /// <summary>
    /// Date picker showing the date as "dd MMM yyyy" (Value, ValueChanged, CalendarFont from
    /// <see cref="DateTimePicker"/>).
    /// </summary>
    public class DateSelector : DateTimePicker
    {
        public DateSelector()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "dd MMM yyyy";
        }
    }
}
