/*
 * Loads a box-score page in an embedded browser, pulls team totals and per-player numbers out of
 * its HTML by plain string search, and writes them to text files. Settings start as built-in
 * defaults and are replaced by Settings.xml from the application folder when that file reads
 * without error. SaveSettings writes them back together with the current URL. Update rebuilds both
 * bound collections, ranks seven players per team for each leader category, and writes BBSTAT.txt
 * and one LD file per category into SavePath. It runs from the update button, or every 15 seconds
 * while auto-update is checked.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Xml;

namespace BB_Stats_Downloader
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// One Stats entry per WebStatId, in the same order; cleared and refilled on each Update.
        /// </summary>
        private readonly ObservableCollection<Stats> _stats;
        private readonly ObservableCollection<Leader> _leaders;
        /// <summary>
        /// Players parsed from the first team's table; the list is reused and cleared on each
        /// Update, then re-sorted once per leader category.
        /// </summary>
        private readonly List<Player> _p1;
        private readonly List<Player> _p2;
        /// <summary>
        /// Replaced as a whole by LoadSettings when Settings.xml deserializes; SaveSettings writes
        /// this object.
        /// </summary>
        private Settings _settings;
        private DispatcherTimer _updateTimer;


        /// <summary>
        /// The collections exist before InitializeComponent, and LoadSettings fills tb_web_stat
        /// before btn_load_Click reads it. So at startup the browser navigates to the saved URL.
        /// </summary>
        public MainWindow()
        {
            _stats = new ObservableCollection<Stats>();
            _leaders = new ObservableCollection<Leader>();
            _p1 = new List<Player>();
            _p2 = new List<Player>();
            InitializeComponent();
            LoadSettings();

            // Script error dialogs from the loaded page are suppressed, so an unattended
            // auto-update is not held up by a popup.
            wb_stat.ScriptErrorsSuppressed = true;
            wb_leader.ScriptErrorsSuppressed = true;

            btn_load_Click(null,null);

            // This constructor starts the timer, so it is stopped at once; only the auto-update check box starts it.
            _updateTimer = new DispatcherTimer(new TimeSpan(0, 0, 15), DispatcherPriority.Background,Callback, System.Windows.Threading.Dispatcher.CurrentDispatcher);
            _updateTimer.Stop();
            
        }

        /// <summary>
        /// Timer tick handler. Any exception thrown out of Update is dropped here, so a failed tick
        /// leaves the timer running and the next tick tries again.
        /// </summary>
        private void Callback(object sender, EventArgs e)
        {
            try
            {
                Update();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds defaults as four lists that pair up by index: StatName[i] labels WebStatId[i],
        /// and LeaderName[i] labels WebLeaderId[i]. Update indexes both lists of a pair with the
        /// same i, so they must keep equal length and matching order.
        /// </summary>
        private void LoadSettings()
        {
            _settings = new Settings();

            _settings.StatName.Add("FG");
            _settings.StatName.Add("2P");
            _settings.StatName.Add("3P");
            _settings.StatName.Add("FT");
            _settings.StatName.Add("Rebounds (Off/Def)");
            _settings.StatName.Add("Assists");
            _settings.StatName.Add("Steals");
            _settings.StatName.Add("Blocks");
            _settings.StatName.Add("Turnovers");
            _settings.StatName.Add("Fouls");
            _settings.StatName.Add("Points/Paint");
            _settings.StatName.Add("2nd Chance Points");
            _settings.StatName.Add("Points/Turnovers");
            _settings.StatName.Add("Bench Points");

            // Ids joined by '#' make GetValues combine several page values into one cell. For
            // example, "FieldGoalsMade#FieldGoalsAttempted" gives "30/65", and the three-id
            // rebound entry gives "40 (10/30)".
            _settings.WebStatId.Add("FieldGoalsMade#FieldGoalsAttempted");
            _settings.WebStatId.Add("TwoPointersMade#TwoPointersAttempted");
            _settings.WebStatId.Add("ThreePointersMade#ThreePointersAttempted");
            _settings.WebStatId.Add("FreeThrowsMade#FreeThrowsAttempted");
            _settings.WebStatId.Add("ReboundsTotal#ReboundsOffensive#ReboundsDefensive");
            _settings.WebStatId.Add("Assists");
            _settings.WebStatId.Add("Steals");
            _settings.WebStatId.Add("Blocks");
            _settings.WebStatId.Add("Turnovers");
            _settings.WebStatId.Add("FoulsPersonal");
            _settings.WebStatId.Add("PointsInThePaint");
            _settings.WebStatId.Add("PointsSecondChance");
            _settings.WebStatId.Add("PointsFromTurnovers");
            _settings.WebStatId.Add("BenchPoints");

            _settings.LeaderName.Add("Points");
            _settings.LeaderName.Add("Rebounds");
            _settings.LeaderName.Add("Assists");
            _settings.LeaderName.Add("Blocks");

            _settings.WebLeaderId.Add("Points");
            _settings.WebLeaderId.Add("ReboundsTotal");
            _settings.WebLeaderId.Add("Assists");
            _settings.WebLeaderId.Add("Blocks");



            try
            {
                // With no file, the defaults stay. If reading fails, _settings is assigned only
                // after a successful Deserialize, so the defaults stay and a message is shown.
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml")))
                {
                    using (
                        var fs = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"),
                            FileMode.Open, FileAccess.Read,
                            FileShare.ReadWrite))
                    {
                        var xSer = new System.Xml.Serialization.XmlSerializer(typeof  (Settings));
                        _settings = (Settings)xSer.Deserialize(fs);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Load Settings Exception: " + e.Message,"Download");
            }

            tb_web_stat.Text = _settings.WebStats;
        }

   
        /// <summary>
        /// The URL is copied into the settings first so the file holds what is currently typed.
        /// FileMode.Create truncates any existing Settings.xml before writing.
        /// </summary>
        private void SaveSettings()
        {
            _settings.WebStats = tb_web_stat.Text;

            try
            {

                using (
                    var fs = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"),
                        FileMode.Create, FileAccess.Write,
                        FileShare.ReadWrite))
                {
                    var xSer = new System.Xml.Serialization.XmlSerializer(typeof (Settings));
                    xSer.Serialize(fs, _settings);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Save Settings Exception: " + e.Message, "Download");
            }

        }
        public ObservableCollection<Stats> Stats
        {
            get { return _stats; }
        }
        public ObservableCollection<Leader> Leaders
        {
            get { return _leaders; }
        }

        #region Web

        /// <summary>
        /// Returns {team1, team2} for one WebStatId by searching each team's HTML. For the first id
        /// it takes the text between the first '&gt;' after the id and the next '&lt;'. With two
        /// ids the result is "a/b"; with three it is "a (b/c)". A value stays "-1" when the first
        /// id is not found. A later id that is missing leaves the value built so far. Any exception
        /// returns what was filled until then.
        /// </summary>
        private string[] GetValues(string stat1, string stat2, string id)
        {
            var values = new string[2];
           
            values[0] = "-1";
            values[1] = "-1";
            int start;
            int end;
            string part;


            // RemoveEmptyEntries drops empty pieces, so "A##B" counts as two ids.
            string[] parts = id.Split(new[] {"#"}, StringSplitOptions.RemoveEmptyEntries);

            try
            {

                // Ordinal IndexOf matches the first occurrence anywhere, including where the id is
                // only part of a longer attribute or name.
                start = stat1.IndexOf(parts[0], StringComparison.Ordinal);
                if (start > -1)
                {
                    start = stat1.IndexOf(">", start, StringComparison.Ordinal);
                    if (start > -1)
                    {
                        end = stat1.IndexOf("<", start, StringComparison.Ordinal);
                        if (end > -1)
                        {
                            // Example: in "...FieldGoalsMade\">30</span>", start is the '>' and
                            // end is the '<', so the text between them, "30", is taken.
                            values[0] = stat1.Substring(start + 1, end - start - 1);
                            if (parts.Length == 2)
                            {
                                start = stat1.IndexOf(parts[1], StringComparison.Ordinal);
                                if (start > -1)
                                    start = stat1.IndexOf(">", start, StringComparison.Ordinal);
                                if (start > -1)
                                {

                                    end = stat1.IndexOf("<", start, StringComparison.Ordinal);
                                    if (end > -1)
                                    {
                                        values[0] = values[0] + "/" + stat1.Substring(start + 1, end - start - 1);

                                    }
                                }

                            }

                            else if (parts.Length == 3)
                            {

                                start = stat1.IndexOf(parts[1], StringComparison.Ordinal);
                                if (start > -1)
                                {
                                    start = stat1.IndexOf(">", start, StringComparison.Ordinal);
                                    if (start > -1)
                                    {
                                        end = stat1.IndexOf("<", start, StringComparison.Ordinal);
                                        if (end > -1)
                                        {
                                            // The first two values are held in part until the
                                            // third is found. If the third id is missing,
                                            // values[0] keeps only the first value.
                                            part = values[0] + " (" + stat1.Substring(start + 1, end - start - 1);

                                            start = stat1.IndexOf(parts[2], StringComparison.Ordinal);
                                            if (start > -1)
                                            {
                                                start = stat1.IndexOf(">", start, StringComparison.Ordinal);
                                                if (start > -1)
                                                {
                                                    end = stat1.IndexOf("<", start, StringComparison.Ordinal);
                                                    if (end > -1)
                                                    {
                                                        values[0] = part + "/" + stat1.Substring(start + 1, end - start - 1) + ")";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

                // The same steps, run on the second team's HTML into values[1].
                start = stat2.IndexOf(parts[0], StringComparison.Ordinal);
                if (start > -1)
                {
                    start = stat2.IndexOf(">", start, StringComparison.Ordinal);
                    if (start > -1)
                    {
                        end = stat2.IndexOf("<", start, StringComparison.Ordinal);
                        if (end > -1)
                        {
                            values[1] = stat2.Substring(start + 1, end - start - 1);

                            if (parts.Length == 2)
                            {
                                start = stat2.IndexOf(parts[1], StringComparison.Ordinal);
                                if (start > -1)
                                {
                                    start = stat2.IndexOf(">", start, StringComparison.Ordinal);
                                    if (start > -1)
                                    {
                                        end = stat2.IndexOf("<", start, StringComparison.Ordinal);
                                        if (end > -1)
                                        {
                                            values[1] = values[1] + "/" + stat2.Substring(start + 1, end - start - 1);

                                        }
                                    }
                                }
                            }
                            else if (parts.Length == 3)
                            {

                                start = stat2.IndexOf(parts[1], StringComparison.Ordinal);
                                if (start > -1)
                                {
                                    start = stat2.IndexOf(">", start, StringComparison.Ordinal);
                                    if (start > -1)
                                    {
                                        end = stat2.IndexOf("<", start, StringComparison.Ordinal);
                                        if (end > -1)
                                        {
                                            part = values[1] + " (" + stat2.Substring(start + 1, end - start - 1);

                                            start = stat2.IndexOf(parts[2], StringComparison.Ordinal);
                                            if (start > -1)
                                            {
                                                start = stat2.IndexOf(">", start, StringComparison.Ordinal);
                                                if (start > -1)
                                                {
                                                    end = stat2.IndexOf("<", start, StringComparison.Ordinal);
                                                    if (end > -1)
                                                    {
                                                        values[1] = part + "/" + stat2.Substring(start + 1, end - start - 1) + ")";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }

            return values;
        }

        /// <summary>
        /// Returns the text after the first "&gt;" that follows start, up to end; if end is absent,
        /// everything to the end of source; if start is absent, "".
        /// </summary>
        private string GetSubString(string source, string start, string end)
        {
            var first = source.IndexOf(start, StringComparison.Ordinal);
            if (first > -1)
            {
                first = source.IndexOf(">", first, StringComparison.Ordinal);
                // The search for end begins one past the '>' so that '>' itself is never taken as
                // the end. For example, "<div class=\"x\">abc</div>" with start "<div class=\"x\""
                // and end "</div>" gives "abc".
                var second = source.IndexOf(end, first + 1, StringComparison.Ordinal);
                if (second > -1)
                {

                   

                    return source.Substring(first + 1, second - first - 1);
                }

                return source.Substring(first + 1); 
            }
            return "";

        }
 
        #endregion

        #region Buttons

        /// <summary>
        /// Saves first, so the typed URL is stored even if Update fails later.
        /// </summary>
        private void btn_update_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            Update();

        }

        private void Update()
        {
            // Each player row in a team table begins with "<tr class", so splitting on it gives
            // one chunk per row.
            var sep = new[] { "<tr class" };
            _stats.Clear();
            _leaders.Clear();

            string s = "";

            try
            {
                // If the browser has no loaded document, s stays "". Every GetSubString below then
                // returns "", all stats become "-1", and no leaders are built, but the files are
                // still written.
                s = wb_stat.Document.Body.InnerHtml;
            }
            catch (Exception)
            {
            }

            // Each search narrows the one before. First the box-score region is cut out, then each
            // team's table up to its "</table>", each team's stats block, and finally the totals
            // row inside each table.
            s = GetSubString(s, "<div class=\"box-score-wrap\">", "<footer>");
            var t1 = GetSubString(s, "<div class=\"boxscorewrap team-0-bs\">", "</table>");
            var t2 = GetSubString(s, "<div class=\"boxscorewrap team-1-bs\">", "</table>");
            var t1Text = GetSubString(s, "<div class=\"team-stats team-0-ts\">", "<div class=\"box-score-title\">");
            var t2Text = GetSubString(s, "<div class=\"team-stats team-1-ts\">", "<div class=\"box-score-title\">");
            var t1Total = GetSubString(t1, "<tr class=\"team-totals\">", "</tr>");
            var t2Total = GetSubString(t2, "<tr class=\"team-totals\">", "</tr>");



            // If neither team's totals row holds the id, the team-stats blocks are searched
            // instead. A value found for only one team keeps the totals result, and the other side
            // shows "-1".
            for (int i = 0; i < _settings.WebStatId.Count; i++)
            {
                var values = GetValues(t1Total, t2Total, _settings.WebStatId[i]);
                if ((values[0] == "-1") && (values[1] == "-1"))
                {
                    values = GetValues(t1Text, t2Text, _settings.WebStatId[i]);
                }
                var stats  = new Stats(_settings.StatName[i], values);
                _stats.Add(stats);
            }
            _p1.Clear();
            
            // Each row chunk goes through GetPlayerData. Chunks with no player name come back as
            // null and are filtered out.
            foreach (var p in from row in t1.Split(sep, StringSplitOptions.RemoveEmptyEntries) where row != null select GetPlayerData(row) into data where data != null select data)
            {
                _p1.Add(p);
            }

            _p2.Clear();
    
            foreach (var p in from row in t2.Split(sep, StringSplitOptions.RemoveEmptyEntries) where row != null select GetPlayerData(row) into data where data != null select data)
            {
                _p2.Add(p);
            }

            // Seven ranks are built per category, so each team needs at least seven players.
            // Otherwise Leaders stays empty and every LD file is written with no lines.
            if (_p1.Count > 6 && _p2.Count > 6)
            {
                for (int i = 0; i < _settings.WebLeaderId.Count; i++)
                {
                    // SortbyStat orders by the current category's value from highest to lowest, so
                    // index j is rank j+1 (labels "1." to "7."). A player whose value is 0 becomes
                    // a blank side in Leader.
                    _p1.Sort(new Player.SortbyStat(_settings.WebLeaderId[i]));
                    _p2.Sort(new Player.SortbyStat(_settings.WebLeaderId[i]));
                    for (int j = 0; j < 7; j++)
                    {
                        var leader = new Leader(_settings.LeaderName[i], (j + 1) + "." , _p1[j].Name, _p1[j].Number, _p1[j].GetData(_settings.WebLeaderId[i]), _p2[j].Name, _p2[j].Number, _p2[j].GetData(_settings.WebLeaderId[i]));
                        _leaders.Add(leader);
                    }

                  
                    
                }
            }


            try
            {
                List<string> lines = new List<string>();
                // BBSTAT.txt gets one Stats.GetData line per stat, in WebStatId order.
                // WriteAllLines overwrites earlier output.
                foreach (var stat in _stats)
                {
                    lines.Add(stat.GetData());
                }
                File.WriteAllLines(Path.Combine(_settings.SavePath, "BBSTAT.txt"), lines);

                lines.Clear();

                // One file per category, named "LD" plus the category name, for example
                // LDPoints.txt, with that category's seven rows in rank order.
                foreach (string typ in _settings.LeaderName)
                {
                    lines = LeaderGetData(typ);
                    File.WriteAllLines(Path.Combine(_settings.SavePath, "LD"+typ+".txt"), lines);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error on Save: " + ex.Message,"Error",MessageBoxButton.OK,MessageBoxImage.Hand);
                
            }


        }


        /// <summary>
        /// Builds a Player from one row chunk. The shirt number and name are the text after the
        /// "_shirtNumber" and "_name" markers, up to "&lt;/span". Each leader id is read the same
        /// way. Text that fails int.Parse, such as an empty value, is stored as 0. For example,
        /// "18" under "Points" stores 18.
        /// </summary>
        private Player GetPlayerData(string player)
        {
            string name;
            string number;
            int data = 0;
            number = GetSubString(player, "_shirtNumber", "</span");
            name = GetSubString(player, "_name", "</span").Trim();
            // An empty name marks a chunk that is not a player row, so the row is skipped.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }


            var p = new Player(name, number);
            foreach (var id in _settings.WebLeaderId)
            {
                number = GetSubString(player, id, "</span");
                try
                {
                    data = int.Parse(number);
                }
                catch (Exception)
                {
                    data = 0;
                }

                p.AddData(id, data);

            }

            return p;
        }


        /// <summary>
        /// Returns GetData lines for leaders whose Name equals typ, in the order they were added,
        /// which is rank order.
        /// </summary>
        public List<string> LeaderGetData(string typ)
        {
            var data = new List<string>();
            foreach (var leader in _leaders)
            {
                if (leader.Name == typ) data.Add(leader.GetData());
            }

            return data;
        }

        #endregion

       
        #region Gotfocus/Lostfocus

        /// <summary>
        /// Only starts navigation. Update reads whatever document the browser holds when it runs,
        /// so it can run before the page has finished loading.
        /// </summary>
        private void btn_load_Click(object sender, RoutedEventArgs e)
        {
            wb_stat.Navigate(tb_web_stat.Text);
            
        }

 
        /// <summary>
        /// The gr_stat panel is visible only while the URL box has focus; gr_leader follows
        /// tb_stat_leader in the same way.
        /// </summary>
        private void tb_web_stat_GotFocus(object sender, RoutedEventArgs e)
        {
            gr_stat.Visibility = Visibility.Visible;
        }

        private void tb_web_stat_LostFocus(object sender, RoutedEventArgs e)
        {
            gr_stat.Visibility = Visibility.Hidden;
        }
     
        private void tb_stat_leader_GotFocus(object sender, RoutedEventArgs e)
        {
            gr_leader.Visibility = Visibility.Visible;
        }

        private void tb_stat_leader_LostFocus(object sender, RoutedEventArgs e)
        {
            gr_leader.Visibility = Visibility.Hidden;
        }
        #endregion

        /// <summary>
        /// Saves the current URL, then starts the 15-second ticks. Unchecking stops the timer
        /// before saving, so no tick runs during the save.
        /// </summary>
        private void cb_autoupdate_Checked(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            _updateTimer.Start();
        }

        private void cb_autoupdate_Unchecked(object sender, RoutedEventArgs e)
        {
            _updateTimer.Stop();
            SaveSettings();
        }
    }
}
