/*
 * Holds one team-comparison row: a stat label and both teams' values as display strings. The
 * two-argument constructor takes values[0] for the first team and values[1] for the second, in the
 * order GetValues returns them. GetData writes "label=team1;team2," after turning spaces in the
 * label into '_' and spaces in the values into '#'.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using BB_Stats_Downloader.Annotations;

namespace BB_Stats_Downloader
{
    public class Stats : DependencyObject, INotifyPropertyChanged
    {
        private string _statname;
        private string _team1;
        private string _team2;


        public string Statname
        {
            get { return _statname; }
            set
            {
                _statname = value; 
            }
        }

        public string Team1
        {
            get { return _team1; }
            set
            {
                _team1 = value; 
            }
        }
        public string Team2
        {
            get { return _team2; }
            set
            {
                _team2 = value; 
            }
        }

        public Stats()
        {
        }

        /// <summary>
        /// values needs at least two entries; GetValues always returns exactly two.
        /// </summary>
        public Stats(string name, string[] values)
        {
            Statname = name;
            Team1 = values[0];
            Team2 = values[1];
        }


        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Example: "Rebounds (Off/Def)" with "40 (10/30)" and "38 (9/29)" gives
        /// "Rebounds_(Off/Def)=40#(10/30);38#(9/29),".
        /// </summary>
        public string GetData()
        {
            return Statname.Replace(" ", "_") + "=" + Team1.Replace(" ","#") + ";" + Team2.Replace(" ", "#") + ",";
        }
    }
}
