/*
 * Builds two static lists that pair Russian display names with EventsType values. The static
 * constructor fills both lists before first use. theEvCodeTypeGeneration holds three entries and
 * theEvCodeType holds five. Their order is the order in which they are enumerated.
 */
using System.Collections.Generic;

namespace MelvoNix
{
   public class Staticdata
    {
        public static List<EvType> theEvCodeType;
        public static List<EvType> theEvCodeTypeGeneration;
        /// <summary>
        /// Pairs a display name with an integer value.
        /// </summary>
        public class ThrPref
        {
            string _Name;
            int _Data;

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }
            public int Data
            {
                get { return _Data; }
                set { _Data = value; }
            }
        }

        /// <summary>
        /// Pairs a display name with an event category.
        /// </summary>
        public class EvType
        {
            string _Name;
            ItemTemplate.EventsType _Data;

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }
            public ItemTemplate.EventsType Data
            {
                get { return _Data; }
                set { _Data = value; }
            }
        }

        static Staticdata()
        {
            List<EvType> temp = new List<EvType>();
            // "Пожар" means fire and maps to Fire. The other two names are kept as they stand.
            temp.Add(new EvType() { Name = "Пожар", Data = ItemTemplate.EventsType.Fire });
            temp.Add(new EvType() { Name = "ОПС", Data = ItemTemplate.EventsType.Alarm });
            temp.Add(new EvType() { Name = "ДЗ", Data = ItemTemplate.EventsType.AlarmButton });

            // Every reader gets this same list instance. Adding an item through one reference
            // changes it for all readers.
            theEvCodeTypeGeneration = temp;

            List<EvType> tempEv = new List<EvType>();
            // No entry maps to AlarmButton, ReceiveEvent, CancleEvent or Other.
            tempEv.Add(new EvType() { Name = "ОПС", Data = ItemTemplate.EventsType.Alarm });
            tempEv.Add(new EvType() { Name = "Постановка/Снятие", Data = ItemTemplate.EventsType.ArmDisarm });
            tempEv.Add(new EvType() { Name = "Неисправность", Data = ItemTemplate.EventsType.Trouble });
            tempEv.Add(new EvType() { Name = "Системное", Data = ItemTemplate.EventsType.System });
            tempEv.Add(new EvType() { Name = "Пожар", Data = ItemTemplate.EventsType.Fire });

            theEvCodeType = tempEv;
        }
    }
}
