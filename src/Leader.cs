using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BB_Stats_Downloader.Annotations;


namespace BB_Stats_Downloader
{
    public class Leader : DependencyObject, INotifyPropertyChanged
    {
        private string _name;
        private string _place;
        private string _team1Name;
        private string _team1Number;
        private string _team1Value;
        private string _team2Name;
        private string _team2Number;
        private string _team2Value;

        /// <summary>
        /// A value of zero or less blanks the player's name, number and value for that team, so
        /// empty places show as blank cells.
        /// </summary>
        public Leader(string name, string place, string t1n, string t1nr, int t1v, string t2n, string t2nr, int t2v)
        {
            _name = name;
            _place = place;
            if (t1v > 0)
            {
                _team1Name = t1n;
                _team1Number = t1nr;
                _team1Value = t1v.ToString();
            }
            else
            {
                _team1Name = "";
                _team1Number = "";
                _team1Value = "";
             
            }

            if (t2v > 0)
            {
                _team2Name = t2n;
                _team2Number = t2nr;
                _team2Value = t2v.ToString();
            }
            else
            {
                _team2Name = "";
                _team2Number = "";
                _team2Value = "";
                
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Place
        {
            get { return _place; }
            set { _place = value; }
        }
        public string Team1Name
        {
            get { return _team1Name; }
            set { _team1Name = value; }
        }

        public string Team1Number
        {
            get { return _team1Number; }
            set { _team1Number = value; }
        }

        public string Team1Value
        {
            get { return _team1Value; }
            set { _team1Value = value; }
        }

        public string Team2Name
        {
            get { return _team2Name; }
            set { _team2Name = value; }
        }

        public string Team2Number
        {
            get { return _team2Number; }
            set { _team2Number = value; }
        }

        public string Team2Value
        {
            get { return _team2Value; }
            set { _team2Value = value; }
        }


        /// <summary>
        /// Declared but never raised by the setters, so bound views read the values only once, when
        /// an item is added.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Produces "place=name;number;value;name;number;value," with spaces in names replaced by
        /// "_", e.g. "1.=John_Doe;7;21;;;,".
        /// </summary>
        public string GetData()
        {
            return Place + "="+ Team1Name.Replace(" ","_")+";"+ Team1Number + ";"+Team1Value+";"+Team2Name.Replace(" ","_")+ ";"+ Team2Number+";"+Team2Value+",";
        }
    }
}
