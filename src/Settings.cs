/*
 * Holds the configuration that MainWindow writes to and reads from Settings.xml with
 * XmlSerializer. It keeps two URL strings, four lists that pair display names with page ids, and
 * an output folder. The constructor creates empty lists and sets the default folder, so a new
 * object works before any file is read. XmlSerializer reads and writes it through the public
 * get/set properties.
 */
using System.Collections.Generic;

namespace BB_Stats_Downloader
{
    public class Settings
    {
        private string _webStats;
        private string _webLeader;
        private List<string> _statName;
        private List<string> _webStatId;
        private List<string> _leaderName;
        private List<string> _webLeaderId;
        private string _savePath;


        public Settings()
        {
            WebStatId = new List<string>();
            StatName = new List<string>();
            WebLeaderId = new List<string>();
            LeaderName = new List<string>();

            SavePath = @"d:\";
        }


        public string WebStats
        {
            get { return _webStats; }
            set { _webStats = value; }
        }

        public string WebLeader
        {
            get { return _webLeader; }
            set { _webLeader = value; }
        }

        /// <summary>
        /// Each entry is one id or several ids joined by '#'; entry i pairs with StatName[i].
        /// </summary>
        public List<string> WebStatId
        {
            get { return _webStatId; }
            set { _webStatId = value; }
        }

        public List<string> StatName
        {
            get { return _statName; }
            set { _statName = value; }
        }

        /// <summary>
        /// Entry i pairs with LeaderName[i]. The same strings are the keys in each Player's data
        /// map and the markers searched for in player rows.
        /// </summary>
        public List<string> WebLeaderId
        {
            get { return _webLeaderId; }
            set { _webLeaderId = value; }
        }

        public List<string> LeaderName
        {
            get { return _leaderName; }
            set { _leaderName = value; }
        }


        /// <summary>
        /// Output folder for BBSTAT.txt and the LD files, joined with file names by Path.Combine.
        /// </summary>
        public string SavePath
        {
            get { return _savePath; }
            set { _savePath = value; }
        }

    }
}
