/*
 * Holds a player's name, shirt number and a map from stat id to an integer. It also provides a
 * comparer that orders players by one stat, highest first. GetData returns 0 for an id that was
 * never added, so sorting on an absent stat treats each player as 0.
 */
using System.Collections.Generic;

namespace BB_Stats_Downloader
{
    public class Player
    {
        private string _name;
        private string _number;
        private readonly Dictionary<string, int> _data;

        public Player(string name, string number)
        {
            Name = name;
            Number = number;
            _data = new Dictionary<string, int>();
        }


        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }


        /// <summary>
        /// Adding an id that is already present overwrites its value instead of throwing.
        /// </summary>
        public void AddData(string stat, int value)
        {
            if (_data.ContainsKey(stat))
            {
                _data[stat] = value;
            }
            else
            {
                _data.Add(stat, value);
            }
        }

        public int GetData(string stat)
        {
            if (_data.ContainsKey(stat))
            {
                return _data[stat];
            }
            return 0;

        }

        public class SortbyStat : IComparer<Player>
        {
            private readonly string _stat;

            public SortbyStat(string stat)
            {
                _stat = stat;
            }

            /// <summary>
            /// Nulls sort after all players. Equal values return 0, and because List.Sort is not
            /// stable, tied players can come out in any order. For example, x at 20 and y at 15
            /// gives -1, so x comes first.
            /// </summary>
            public int Compare(Player x, Player y)
            {
                if (x == null)
                    return 1;
                if (y == null)
                    return -1;
                if (x.GetData(_stat) > y.GetData(_stat))
                    return -1;
                if (x.GetData(_stat) < y.GetData(_stat))
                    return 1;

                return 0;
            }
        }
    }
}
