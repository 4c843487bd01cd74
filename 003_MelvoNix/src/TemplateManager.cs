/*
 * Keeps an in-memory list of templates that mirrors a table in a SQLite store. The constructor
 * opens the store and loads the whole table once. Add, Edit and Delete each write to the store and
 * update the list. Lookups read only the list.
 */
namespace MelvoNix {
    using System;
    using System.Collections.Generic;
    using static MelvoNix.ItemTemplate;
    using MelvoNix.Database;

    public partial class TemplateManager {
        public List<ItemTemplate> ListTenmplate;

        private DbTemplate DbTemplate;

        public TemplateManager() {
            // The store is opened under PathCheck.PathData with synchronous writes off and the
            // journal kept in memory.
            DbTemplate = new DbTemplate(PathCheck.PathData, "Patterns", Common.SqliteWrapper.SynchronousType.OFF, Common.SqliteWrapper.JournalMode.Memory, true);
            ListTenmplate = DbTemplate.GetTable();
        }

        public ItemTemplate GetTemplate(int ind) {
            // Returns null when no template has this index, since List.Find returns the default
            // value on no match.
            return ListTenmplate.Find((o) => { return o.Index == ind; });
        }

        public ItemTemplate GetTemplate(string code) {
            ItemTemplate itmp = null;

            // This lookup and the members that add or remove templates lock the list.
            lock(ListTenmplate) {
                // The first template whose CodeValidate accepts the code is returned, or null if
                // none does.
                itmp = ListTenmplate.Find((o) => { return o.CodeValidate(code); });
            }

            return itmp;
        }

        public bool Add(string code, string name, 
            EventsType type, bool autosend) {

            ItemTemplate itmp = new ItemTemplate(code, name, type, autosend);
            // Insert returns -1 on failure. Otherwise the returned index is used to reread the
            // stored row, so the list gets the item with its stored Index.
            int ind = DbTemplate.Insert(itmp);

            if(ind == -1) {
                return false;
            }

            itmp = DbTemplate.GetItem(ind);

            if(itmp != null) {
                lock(ListTenmplate)
                    ListTenmplate.Add(itmp);
                return true;
            }

            return false;
        }

        public bool Edit(int ind, string code, string name,
            EventsType type, bool autosend) {
            ItemTemplate itmp = ListTenmplate.Find((o) => {
                return o.Index == ind;
            });

            // The in-memory object is changed before Update runs, and Update's result is returned
            // as is.
            if(itmp != null) {
                itmp.Code = code;
                itmp.Name = name;
                itmp.EventType = type;
                itmp.AutoSend = autosend;
                return DbTemplate.Update(itmp);
            }

            return false;
        }

        public bool Delete(int ind) {
            ItemTemplate item = ListTenmplate.Find((o) => {
                return o.Index == ind;
            });

            // The store delete runs first, and the list entry is removed only if it succeeds.
            if(item != null && DbTemplate.Delete(item.Index)) {
                lock(ListTenmplate)
                    ListTenmplate.Remove(item);
                return true;
            }

            return false;
        }
    }
}
