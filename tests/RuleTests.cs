/*
 * Calls the shared helpers directly, without windows. It checks the task store's sort and moves,
 * the text filter, working-time sums, the settings file, the record file format and two helpers
 * used by the analysis program.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using TodoAndNotTodo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that the jobs rest on: sorting, filters, working time, settings and files.
    /// </summary>
    public class RuleTests : TestBase
    {
        [Fact]
        public void Sort_ColourDescendingThenPriorityThenName_MovesKeepListsTogether()
        {
            // Sort orders colour names as strings in descending order (White, LightGray,
            // DarkGray), then by priority, then by name. Memos in ary2 move with their rows.
            Put("data/t.txt", Rec("mb", "b", "1", "White") + Rec("mc", "c", "", "LightGray") + Rec("md", "d", "2", "White")
                + Rec("me", "e", "1", "DarkGray") + Rec("ma", "a", "1", "White"));
            var d = new datadetail(Util.GetDataPath("t.txt"));
            d.sort();
            Assert.Equal(new[] { "a", "b", "d", "c", "e" }, d.ary0.Cast<string>());
            Assert.Equal(new[] { "ma", "mb", "md", "mc", "me" }, d.ary2.Cast<string>());
            // Moving the first row up or the last row down changes nothing, so issave stays false.
            d.up(0);
            d.down(4);
            Assert.False(d.issave);
            d.down(0);
            Assert.Equal(new[] { "b", "a" }, d.ary0.Cast<string>().Take(2));
            Assert.Equal("b", ((string[])d.ary1[0])[0]);
            Assert.Equal("mb", d.ary2[0]);
        }

        [Fact]
        public void TextFilter_AllWordsIgnoringCase_CaretWordsExclude()
        {
            Assert.True(Util.istextfilter("Buy Milk", ""));
            // Words match in any order and any case, extra spaces are ignored, and every word must
            // occur.
            Assert.True(Util.istextfilter("Buy Milk", "milk  BUY"));
            Assert.False(Util.istextfilter("Buy Milk", "buy egg"));
            Assert.False(Util.istextfilter("Buy Milk", "buy ^MILK"));
            Assert.True(Util.istextfilter("Buy Milk", "^egg"));
        }

        [Fact]
        public void WorkingMinutes_CountOnlyInsideHoursOfWorkedWeekdays()
        {
            var day = DateTime.Today.AddDays(-3);
            // Only the weekday of day is worked, from 09:00 to 18:00, and the sum runs from the
            // given time up to now.
            var rows = new ArrayList { new[] { "0", "", "", day.ToString("dddd"), "09:00", "18:00", "08:00" } };
            // From 08:00 the whole day counts, 540 minutes; from 10:30 it is 450; from 19:00 and
            // from a future start, 0.
            Assert.Equal(540, Util.getdtdf(day.AddHours(8), rows).TotalMinutes);
            Assert.Equal(450, Util.getdtdf(day.AddHours(10.5), rows).TotalMinutes);
            Assert.Equal(0, Util.getdtdf(day.AddHours(19), rows).TotalMinutes);
            Assert.Equal(0, Util.getdtdf(DateTime.Now.AddHours(1), rows).TotalMinutes);
            // With no rows every minute counts: from midnight three days ago until now is three
            // days plus part of today.
            Assert.InRange(Util.getdtdf(day, new ArrayList()).TotalMinutes, 3 * 1440 - 1, 3 * 1440 + 1440);
        }

        [Fact]
        public void Ini_SavesOnlyChanges_FirstKeyWins_GetIntFallsBack()
        {
            // Of the two a keys the first wins, and a value may itself hold '='.
            Put("TodoAndNotTodo.ini", "a=1\r\na=2\r\nn=x\r\nf=p=q\r\n");
            var ini = new ini();
            Assert.Equal("1", ini.get("a"));
            Assert.Equal("p=q", ini.get("f"));
            Assert.Equal(7, ini.getInt("n", 7));
            Assert.Equal(7, ini.getInt("missing", 7));
            ini.set("a", "1");
            // The file is replaced behind the object. Setting a to its own value is no change, so
            // save leaves the file and kept=1 survives.
            Put("TodoAndNotTodo.ini", "a=1\r\nkept=1\r\n");
            ini.save();
            Assert.Contains("kept=1", Read("TodoAndNotTodo.ini"));
            // A real change makes save write the values it holds, so a and f read back as well.
            ini.set("b", 5);
            ini.save();
            Assert.Equal(5, new ini().getInt("b", 0));
            Assert.Equal("1", new ini().get("a"));
            Assert.Equal("p=q", new ini().get("f"));
        }

        [Fact]
        public void Files_RoundTripShiftJisWithMultiLineText_EmptyFirstFieldEndsReading()
        {
            var path = Util.GetDataPath("f.txt");
            Util.writeFile(path, new ArrayList { new[] { "件名", "", "White" }, new[] { "二", "1" } }, new ArrayList { "一行\r\n二行", "" });
            ArrayList keys, rows, memos;
            Util.readFile(path, out keys, out rows, out memos);
            Assert.Equal(new[] { "件名", "二" }, keys.Cast<string>());
            Assert.Equal(new[] { "件名", "", "White" }, (string[])rows[0]);
            Assert.Equal(new[] { "一行\r\n二行", "" }, memos.Cast<string>());

            // A record whose first field is empty stops the reading, so b and c are never read.
            File.WriteAllText(path, "a\t\t\r\nm\t\t\r\n\t\tb\t\t\r\n\t\t\r\nc", System.Text.Encoding.GetEncoding("Shift_JIS"));
            Util.readFile(path, out keys, out rows, out memos);
            Assert.Equal(new[] { "a" }, keys.Cast<string>());
            Assert.Equal(new[] { "m" }, memos.Cast<string>());
        }

        [Fact]
        public void AnalyzeHelpers_CountFlagsAndFormatDays()
        {
            // getint returns the length and the count of the given character: 0110 has 4
            // characters, two of them 0.
            Assert.Equal(new[] { 4, 2 }, Util.getint("0110", '0'));
            Assert.Equal(new[] { 0, 0 }, Util.getint("", '0'));
            Assert.Equal("2026/11/04", Util.getDataStr3("20261104"));
        }
    }
}
