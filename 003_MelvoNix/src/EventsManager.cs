using System;
using System.Collections.Generic;
using System.Linq;
using Common.SqliteWrapper;
using MelvoNix.Database;

namespace MelvoNix
{
    /// <summary>
    /// Keeps stored alarm events in ListEvents and in the events database; every change goes to the
    /// database first and reaches the list only if that succeeds.
    /// </summary>
    public class EventsManager
    {
        public List<ItemEvent> ListEvents;

        private DbEvents event_db;

        public EventsManager()
        {
            event_db = new DbEvents(PathCheck.PathData, "events.db", SynchronousType.OFF, JournalMode.WAL, true);
            ListEvents = new List<ItemEvent>();
            // This lock guards the first empty list, but the assignment below swaps in a new object, so later
            // locks use the list returned by GetTable.
            lock (ListEvents)
            {
                ListEvents = event_db.GetTable();
            }
        }

        /// <summary>
        /// Получить список событий
        /// </summary>
        /// <param name="number">Роутер</param>
        /// <returns></returns>
        public List<ItemEvent> GetListObject(string number)
        {
            var result = new List<ItemEvent>();

            lock (ListEvents)
            {
                // The copy is taken inside the lock, and the returned list holds the same event
                // objects as ListEvents.
                foreach (ItemEvent item in ListEvents.ToArray())
                {
                    if (item.Number.Equals(number)) result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Можно получить только одно событие по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public ItemEvent GetEvent(int index)
        {
            ItemEvent event_item = null;

            lock (ListEvents)
            {
                event_item = ListEvents.Find(
                    delegate (ItemEvent o)
                    { return o.Index == index; }
                );
            }

            return event_item;
        }

        /// <summary>
        /// Добавить новое событие в список
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public ItemEvent Add(ItemEvent value)
        {
            int index = -1;
            ItemEvent event_item = null;

            // Insert returns -1 on failure; the stored row is read back so the list holds the
            // record as the database gives it back.
            index = this.event_db.Insert(value);

            if (index != -1) event_item = this.event_db.GetItem(index);

            if (index != -1 && event_item != null)
            {
                lock (ListEvents)
                {
                    ListEvents.Add(event_item);
                }
                return event_item;
            }

            // Returns null when the insert fails or the row cannot be read back; the list is then
            // left unchanged.
            return null;
        }

        /// <summary>
        /// Удалить запись из списка событий
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public bool Delete(int index)
        {
            ItemEvent event_item = null;
            Boolean result = false;

            lock (ListEvents)
            {
                event_item = ListEvents.Find(delegate (ItemEvent o) { return o.Index == index; });

                // The list entry is removed only after the database delete returns true, so a
                // failed delete keeps both in step.
                if (event_item != null && event_db.Delete(event_item.Index) == true)
                {
                    ListEvents.Remove(event_item);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Можно удалить события по индексу потока и номеру
        /// </summary>
        /// <param name="thread_ind">Индекс потока</param>
        /// <param name="number">Номер</param>
        public void DeleteFromObject(int thread_ind,string number)
        {
            lock (ListEvents)
            {
                ItemEvent[] event_items;

                // The matches are copied to an array because removing from ListEvents while
                // enumerating it would throw.
                event_items = ListEvents.FindAll(
                    delegate (ItemEvent o)
                    {
                        return o.ThreadIndex == thread_ind && o.Number.Equals(number);
                    }
                ).ToArray();

                int i = 0;

                while (i < event_items.Length)
                {
                    ItemEvent item;

                    item = event_items[i];

                    // A failed database delete leaves that event in the list and the loop goes on
                    // with the next.
                    if (item != null && event_db.Delete(item.Index) == true)
                    {
                        ListEvents.Remove(item);
                    }

                    i++;
                }

            }
        }

        /// <summary>
        /// Удалить все события
        /// </summary>
        public void DeleteAll()
        {
            lock (ListEvents)
            {
                if (event_db.DeleteAll())
                    if (ListEvents!=null) ListEvents.Clear();
            }
        }
    }
}
