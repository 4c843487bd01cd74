/*
 * Holds the user-facing message texts as public static strings. The static constructor assigns all
 * of them before any field is first read. The fields are writable, so any code can replace a text
 * at run time. Each text is shown to the user as it stands.
 */
namespace MelvoNix
{
    public static class MessageConst
    {
        public static string StartApp;
        public static string StopApp;
        public static string EventReceive;
        public static string EventSend;
        public static string EventCancle;
        public static string EventOld;
        public static string EventCancleObj;
        public static string EventCancleAll;
        public static string Status_Kobra8;
        public static string Status_Client1;
        public static string Status_Client2;
        public static string Status_Channel;
        public static string Status_Connecting;
        public static string Status_Disconnecting;
        public static string StopMessage;
        public static string MinimazedYouCanViewProgram;

        static MessageConst()
        {
            StartApp = "ÐœÐ¸ÐºÑ€Ð¾Ð¿Ñ€Ð¾Ð³Ñ€Ð°Ð¼Ð¼Ð° Ð·Ð°Ð¿ÑƒÑ‰ÐµÐ½Ð°.";
            StopApp = "ÐœÐ¸ÐºÑ€Ð¾Ð¿Ñ€Ð¾Ð³Ñ€Ð°Ð¼Ð¼Ð° Ð¾ÑÑ‚Ð°Ð½Ð¾Ð²Ð»ÐµÐ½Ð°.";
            EventReceive = "ÐŸÐ¾ÑÑ‚ÑƒÐ¿Ð¸Ð»Ð¾ ÑÐ¾Ð±Ñ‹Ñ‚Ð¸Ðµ";
            EventSend = "ÐžÑ‚Ð¿Ñ€Ð°Ð²Ð»ÐµÐ½Ð¾ ÑÐ¾Ð±Ñ‹Ñ‚Ð¸Ðµ";
            EventCancle = "ÐžÑ‚Ð¼ÐµÐ½Ð° ÑÐ¾Ð±Ñ‹Ñ‚Ð¸Ñ";
            EventOld = "ÐžÑ‚Ð¼ÐµÐ½ÐµÐ½Ð¾ ÑÑ‚Ð°Ñ€Ð¾Ðµ ÑÐ¾Ð±Ñ‹Ñ‚Ð¸Ðµ";
            EventCancleObj = "ÐžÑ‚Ð¼ÐµÐ½ÐµÐ½Ð¾ ÑÐ¾Ð±Ñ‹Ñ‚Ð¸Ðµ Ð¿Ð¾ Ð¾Ð±ÑŠÐµÐºÑ‚Ñƒ";
            EventCancleAll = "ÐžÑ‚Ð¼ÐµÐ½ÐµÐ½Ñ‹ Ð²ÑÐµ ÑÐ¾Ð±Ñ‹Ñ‚Ð¸Ñ Ð¿Ð¾ Ð¾Ð±ÑŠÐµÐºÑ‚Ñƒ";
            // The status tab: the Kobra-8 server, the main and backup Surgard receivers, then one
            // line per channel with its name, port and prefix.
            Status_Kobra8 = "Сервер Кобра-8";
            Status_Client1 = "Основной приёмник Surgard";
            Status_Client2 = "Резервный приёмник Surgard";
            // String.Format needs three arguments for this text. Fewer arguments throw
            // FormatException.
            Status_Channel = "Канал {0}, порт {1}, префикс {2}";
            // These two texts mean "connected" and "no connection". They are the two status values
            // for each link.
            Status_Connecting = "На связи";
            Status_Disconnecting = "Нет связи";
            // This confirmation asks whether to close the program and warns that receiving and
            // forwarding of events will stop.
            StopMessage = "Закрыть программу? Приём и пересылка событий прекратятся.";
            // This text tells the user the program keeps running in the background and that
            // clicking the icon opens the window.
            MinimazedYouCanViewProgram = "Программа работает в фоне. Щёлкните по значку, чтобы открыть окно.";
        }
    }
}
