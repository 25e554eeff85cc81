/*
 * Stand-in for the host program's shared models: the text keys and the motor parameter items and
 * categories that the host hands to the parameter viewer.
 */
using System.Collections.Generic;

namespace Fastech.Shared.Models
{
    /// <summary>
    /// A text to show, given as a resource key; where the resources hold no such key the key
    /// itself is shown.
    /// </summary>
    public class TextAttribute
    {
        public TextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    public interface IMotorParameterItem
    {
        int Address { get; }
        TextAttribute Name { get; }
        TextAttribute Unit { get; }
        object ValueAsObject { get; }
        void SetRawValue(int value);
        TextAttribute GetValueOption();
    }

    public class MotorParameterCategory
    {
        public TextAttribute Name { get; set; }
        public List<IMotorParameterItem> Items { get; } = new List<IMotorParameterItem>();
    }

    /// <summary>
    /// One drive parameter: its address, name and unit, the raw value last read, and the option
    /// texts of the values that have one.
    /// </summary>
    public class MotorParameterItem : IMotorParameterItem
    {
        private int m_value;

        public int Address { get; set; }
        public TextAttribute Name { get; set; }
        public TextAttribute Unit { get; set; }
        public Dictionary<int, TextAttribute> Options { get; } = new Dictionary<int, TextAttribute>();

        public object ValueAsObject { get { return m_value; } }

        public void SetRawValue(int value)
        {
            m_value = value;
        }

        public TextAttribute GetValueOption()
        {
            TextAttribute option;
            return Options.TryGetValue(m_value, out option) ? option : null;
        }
    }
}
