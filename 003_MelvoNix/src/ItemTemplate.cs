/*
 * Describes one event template: a message code, its text, its event category and whether it is
 * sent automatically. Both constructors start Index at -1. TypeParse turns a stored category name
 * back into an EventsType and falls back to Other when nothing matches. CodeValidate compares
 * codes without regard to letter case.
 */
using System;

namespace MelvoNix
{
    /// <summary>
    /// Шаблон события
    /// </summary>
    public class ItemTemplate
    {
        public enum EventsType
        {
            Alarm,
            ArmDisarm,
            Trouble,
            System,
            Fire,
            AlarmButton,
            ReceiveEvent,
            CancleEvent,

            /// <summary>
            /// Other is the category set by the parameterless constructor and the one TypeParse
            /// returns for unknown text.
            /// </summary>
            Other
        }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Index;

        /// <summary>
        /// Код сообшения
        /// </summary>
        public string Code;

        /// <summary>
        /// Расшифровка сообщения
        /// </summary>
        public string Name;

        /// <summary>
        /// Тип события
        /// </summary>
        public EventsType EventType;

        private bool autoSend;

        /// <summary>
        /// Автоотправка события
        /// </summary>
        public bool AutoSend
        {
            get{ return autoSend;}
            set{ autoSend = value;}
        }

        public ItemTemplate()
        {
            Index = -1;
            Code = "";
            Name = "";
            EventType = EventsType.Other;
        }

        public ItemTemplate(string code, string name, EventsType type, bool send)
        {
            Index = -1;
            Code = code;
            Name = name;
            EventType = type;

            // The parameterless constructor never sets autoSend, so it keeps the bool default of
            // false.
            AutoSend = send;
        }

        public static EventsType TypeParse(String value)
        {
            EventsType tempType = EventsType.Other;
            // The match is exact and case-sensitive: "Fire" gives Fire, while "fire" or null gives
            // Other.
            foreach (EventsType element in (EventsType[])Enum.GetValues(typeof(EventsType)))
            {
                if (element.ToString() == value)
                {
                    tempType = element;
                    break;
                }
            }

            return tempType;
        }

        /// <summary>
        /// Сравнение кодов
        /// </summary>
        /// <param name="code">Код на сравнение</param>
        public bool CodeValidate(string code)
        {
            // Both sides are uppercased, so "e130" matches "E130". A null argument throws
            // NullReferenceException.
            return this.Code.ToUpper().Equals(code.ToUpper());
        }
    }
}
