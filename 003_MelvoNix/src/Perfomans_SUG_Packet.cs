/*
 * Carries one received packet split into string parts: receiver, line, object number, code,
 * section, zone, and the whole text.
 */
namespace MelvoNix
{
    public class Perfomans_SUG_Packet
    {
        public string InReceiver;
        public string InLine;
        public string ObjectNumber;
        public string FullCode;
        public string SectionNumber;
        public string ZoneNumber;
        public string FullSting;

        public Perfomans_SUG_Packet()
        {
        }

        /// <summary>
        /// full defaults to "". The parameterless constructor leaves every field null.
        /// </summary>
        public Perfomans_SUG_Packet(string inrec, string inl, string num, string code, string sec, string zn, string full = "")
        {
            InReceiver = inrec;
            InLine = inl;
            ObjectNumber = num;
            FullCode = code;
            SectionNumber = sec;
            ZoneNumber = zn;
            FullSting = full;
        }
    }
}
