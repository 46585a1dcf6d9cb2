/*
 * Unit tests pin down the text produced by Leader.GetData and Stats.GetData, the ordering given by
 * Player.SortbyStat, and that Settings survives an XmlSerializer round trip. Each test builds its
 * objects directly and compares them against literal expected output, so a change to any of these
 * formats shows up here as a string mismatch.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace BB_Stats_Downloader.Tests
{
    public class RulesTests
    {
        [Fact]
        public void Leader_BlanksTeamsWithoutValue_AndWritesLdLine()
        {
            var leader = new Leader("Points", "1.", "John Doe", "7", 21, "Jim Roe", "9", 0);

            // Spaces in the name become underscores, and the second team, whose value is 0, is
            // written as three empty fields before the trailing comma.
            Assert.Equal("1.=John_Doe;7;21;;;,", leader.GetData());
        }

        [Fact]
        public void Stats_GetData_WritesBbstatLine()
        {
            var stats = new Stats("Rebounds (Off/Def)", new[] { "40 (12/28)", "35 (9/26)" });

            // Spaces become underscores in the stat name but '#' inside each value, and the values
            // are joined by ';'.
            Assert.Equal("Rebounds_(Off/Def)=40#(12/28);35#(9/26),", stats.GetData());
        }

        [Fact]
        public void Player_SortbyStat_OrdersHighestFirst_MissingStatLast()
        {
            var low = new Player("Low", "1");
            low.AddData("Points", 4);
            var high = new Player("High", "2");
            high.AddData("Points", 30);
            // The second AddData for the same stat is expected to replace the first, so High reads
            // 12 below.
            high.AddData("Points", 12);
            var none = new Player("None", "3");
            var players = new List<Player> { none, low, high };

            players.Sort(new Player.SortbyStat("Points"));

            Assert.Equal(new[] { "High", "Low", "None" }, players.ConvertAll(p => p.Name));
            Assert.Equal(12, players[0].GetData("Points"));
            // A player who never received the stat reads 0 and sorts after Low's 4.
            Assert.Equal(0, players[2].GetData("Points"));
        }

        [Fact]
        public void Settings_RoundTripsThroughXmlSerializer()
        {
            var settings = new Settings { WebStats = "http://localhost/game", SavePath = "out" };
            settings.StatName.Add("Rebounds (Off/Def)");
            settings.WebStatId.Add("ReboundsTotal#ReboundsOffensive#ReboundsDefensive");
            settings.LeaderName.Add("Points");
            settings.WebLeaderId.Add("Points");
            var serializer = new XmlSerializer(typeof(Settings));
            var stream = new MemoryStream();

            serializer.Serialize(stream, settings);
            // After Serialize the stream sits at its end, so it must be rewound before Deserialize
            // can read the XML back.
            stream.Position = 0;
            var loaded = (Settings)serializer.Deserialize(stream);

            Assert.Equal(settings.WebStats, loaded.WebStats);
            Assert.Equal(settings.SavePath, loaded.SavePath);
            Assert.Equal(settings.StatName, loaded.StatName);
            Assert.Equal(settings.WebStatId, loaded.WebStatId);
            Assert.Equal(settings.LeaderName, loaded.LeaderName);
            Assert.Equal(settings.WebLeaderId, loaded.WebLeaderId);
        }
    }
}
