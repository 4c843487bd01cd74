/*
 * Holds one cache entry made of an integer key, a number string, a name string and the time the
 * entry was made. The constructor fills in defaults and then calls the OnCreated hook. The
 * properties read and write the fields directly, with no checks, so any value a caller assigns is
 * kept as given.
 */
using System;

namespace MelvoNix
{
    public partial class ItemChacheObject
    {
        /// <summary>
        /// Starts at -1 until a caller sets Index. Nothing here rejects negative or duplicate keys.
        /// </summary>
        private int index;
        private string objectNumber;
        private string objectName;
        private DateTime timeAdd;

        /// <summary>
        /// Constructor
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemChacheObject()
        {
            // These defaults leave both strings non-null, so a new entry can be read without null
            // checks. The setters still accept null later.
            this.index = -1;
            this.objectNumber = string.Empty;
            this.objectName = string.Empty;
            // DateTime.Now gives local time at construction, and the TimeAdd setter can replace
            // it.
            this.timeAdd = DateTime.Now;
            // The hook is called last, so it sees every field already set.
            OnCreated(this);
        }

        /// <summary>
        /// A hook that completes a new entry. No part of the program gives it a body, so the call
        /// compiles away.
        /// </summary>
        static partial void OnCreated(ItemChacheObject value);
        /// <summary>
        ///  PrimaryKey
        /// </summary>
        public int Index
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.index;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.index = value;
            }
        }
        public string ObjectNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.objectNumber;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.objectNumber = value;
            }
        }
        /// <summary>
        /// Адрес
        /// </summary>
        public string ObjectName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.objectName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.objectName = value;
            }
        }
        /// <summary>
        /// Текущее время кеша
        /// </summary>
        public DateTime TimeAdd
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.timeAdd;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.timeAdd = value;
            }
        }
    }
}
