/*
 * Holds one row of a leader table: a category name, a rank label and, for each of two teams, a
 * player's name, shirt number and stat value, all kept as strings. The constructor blanks a team's
 * three fields when that team's value is zero or below. GetData then turns the row into one text
 * record: the rank, then '=', then the fields joined by ';', ending with ','.
 */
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
        /// The two team halves are filled on their own, so one side can be blank while the other is
        /// filled. For example, team1Value 0 and team2Value 12 store "", "", "" for team 1 and "12"
        /// for team 2's value.
        /// </summary>
        public Leader(string name, string place, string team1Name, string team1Number, int team1Value, string team2Name, string team2Number, int team2Value)
        {
            _name = name;
            _place = place;
            // A value of zero or below blanks the name and number as well, so a player with no
            // recorded stat shows as an empty slot rather than "0".
            if (team1Value > 0)
            {
                _team1Name = team1Name;
                _team1Number = team1Number;
                _team1Value = team1Value.ToString();
            }
            else
            {
                _team1Name = "";
                _team1Number = "";
                _team1Value = "";
             
            }

            if (team2Value > 0)
            {
                _team2Name = team2Name;
                _team2Number = team2Number;
                _team2Value = team2Value.ToString();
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


        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Name is left out of the record because callers already group rows by Name. Spaces in
        /// team names become '_', so fields hold no spaces. For example, Place "3.", a blank team 1
        /// and team 2 "A B", "7", "12" give "3.=;;;A_B;7;12,".
        /// </summary>
        public string GetData()
        {
            return Place + "="+ Team1Name.Replace(" ","_")+";"+ Team1Number + ";"+Team1Value+";"+Team2Name.Replace(" ","_")+ ";"+ Team2Number+";"+Team2Value+",";
        }
    }
}
