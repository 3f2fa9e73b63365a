/*
 * Singleton table that loads the Talk CSV once in Init and groups its rows by Id, keeping each
 * group in file order. Talk and TalkEx call Find with a talk ID to get the rows to play in
 * sequence.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class TalkTable : Singleton<TalkTable>
    {
        public sealed class Data
        {
            public int _ID { get; set; }
            public int _AtlasID { get; set; }
            public int _NameStrID { get; set; }
            public int _TalkStrID { get; set; }
        }


        Dictionary<int, List<Data>> _map = new Dictionary<int, List<Data>>();

        public Data[] Find(int ID)
        {
            List<Data> list = null;

            if(false == _map.TryGetValue(ID, out list))
            {
                DebugEx.LogError("TalkTable Error");
                // An unknown ID logs an error and yields null instead of throwing.
                return null;
            }

            // Returns a new array on each call, so callers cannot change the stored list's order
            // or length.
            return list.ToArray();
        }

        protected override void Init()
        {
            base.Init();
            Load("Talk");
        }

        private bool Load(string path)
        {
            CSVReader reader = new CSVReader(path);

            if (null == reader)
                return false;

            int rowCount = reader.GetRowCount();

            // Starts at row 1, leaving row 0 unread; columns are then looked up by name, and
            // int.Parse throws on a cell that is not an integer.
            for(int i = 1; i < rowCount; ++i)
            {
                Data data = LoadData(ref reader, i);
                // Rows sharing an Id append to one list; for example, three rows with Id 5 give
                // _map[5] three entries in file order.
                if(false == _map.ContainsKey(data._ID))
                {
                    _map.Add(data._ID, new List<Data>());
                    _map[data._ID].Add(data);
                }
                else
                {
                    _map[data._ID].Add(data);
                }
            }

            return true;
        }

        private Data LoadData(ref CSVReader reader, int row)
        {
            return new Data()
            {
                _ID = int.Parse(reader.Find(row, "Id")),
                _AtlasID = int.Parse(reader.Find(row, "AtlasID")),
                _NameStrID = int.Parse(reader.Find(row, "NameStrID")),
                _TalkStrID = int.Parse(reader.Find(row, "TalkStrID")),

            };
        }
    }
}
