using System.Windows.Forms;
using Common.DataAssistant.Filters;
using Common.SqliteWrapper;
using Common.Settings;


namespace MelvoNix
{
    public struct Helper
    {
        /// <summary>
        /// Возврощается Полный номер
        /// </summary>
        /// <param name="prefix">Префикс возможны цифры по диапазону 0...99, свободная придумка</param>
        /// <param name="number">Адрес например Estate 030023 следующий в строке</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FullNumber(int prefix, string number)
        {
            // Prefixes outside 0 to 99 are replaced with 0 rather than rejected, so the result
            // always starts with two digits.
            if (prefix < 0 || prefix > 99)
            {
                prefix = 0;
            }

            // A number longer than four characters is treated as already complete, and the prefix
            // is ignored.
            if (number.Length > 4)
            {
                return StringIsNum.NullAdd(number, 6);
            }

            // For example, prefix 3 and number "23" give "03" + "0023" = "030023".
            return StringIsNum.NullAdd(prefix.ToString(), 2) + StringIsNum.NullAdd(number, 4);
        }
    }
}
