/*
 * Holds four settable values for one entry: index, name, port and prefix. A new instance starts
 * with index -1 and an empty name, while port and prefix keep the int default of 0.
 */
namespace MelvoNix {
    using System;
    using System.Runtime.CompilerServices;

    public class ItemThread {

        private int _index;

        private string _name;

        private int _port;

        private int _prefix;

        public int Index {
            get => _index;
            set => _index = value;
        }

        public string Name {
            get => _name;
            set => _name = value;
        }

        public int Port {
            get => _port;
            set => _port = value;
        }

        public int Prefix {
            get => _prefix;
            set => _prefix = value;
        }

        public ItemThread() {
            this._index = -1;
            this._name = string.Empty;
        }
    }
}
