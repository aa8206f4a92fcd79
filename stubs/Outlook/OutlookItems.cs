// Stand-in for Outlook's calendar items as its COM object model hands them out (appointments,
// recipients, MAPI properties). Outlook is a host program reached over COM, which this machine
// does not have: these plain objects hold what a caller puts in them, and the integrator's
// extractors read them through the same late-bound (dynamic) calls they make on Outlook's objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Outlook
{
    public class AppointmentItem
    {
        public string Subject { get; set; }

        public string Location { get; set; }

        public string Body { get; set; }

        public string Organizer { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool IsRecurring { get; set; }

        public TimeZone StartTimeZone { get; set; }

        public Recipients Recipients { get; } = new Recipients();
    }

    public class TimeZone
    {
        public string ID { get; set; }
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> items = new List<Recipient>();

        public int Count => items.Count;

        public Recipient Add(string name)
        {
            var recipient = new Recipient { Name = name };
            items.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Recipient
    {
        public string Name { get; set; }

        public string Address { get; set; }

        /// <summary>0 organizer, 1 required, 2 optional.</summary>
        public int Type { get; set; }

        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
    }

    public class PropertyAccessor
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object GetProperty(string schemaName)
        {
            if (!properties.TryGetValue(schemaName, out var value))
            {
                throw new ArgumentException($"The property {schemaName} is not set");
            }

            return value;
        }

        public void SetProperty(string schemaName, object value)
        {
            properties[schemaName] = value;
        }
    }
}
