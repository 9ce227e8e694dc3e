/*
 * Builds X-axis descriptions from a results file. Select finds the "@X-DATA:" marker and reads the
 * two lines after it. The first line goes to DataDtoFactory to produce the axis object, and the
 * second supplies start, end and interval as the first three matches of RegexPatterns.Double.
 * SelectXForEnvelope reads the same kind of pair after "@PRESSURE-ENVELOPE:" and also gives the
 * title one point per X value.
 */
using System.Linq;
using ResultReader.DTO;
using ResultReader.Managers;
using ResultReader.Factories;
using ResultReader.Patterns;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Globalization;

namespace ResultReader.DAO
{
     class XDataDAO:AbstractDAO
    {
        public XDataDAO(StreamManger sm):base(sm)
        {
        }

        internal AxisDTO Select()
        {
            AxisDTO axisDTO = null;
          
            ResetStream();

            var lines = from line in StreamReaderSequence.Lines(mStreamManager.Reader).SkipWhile(text => string.Compare("@X-DATA:", text, true) != 0)
                        select line;

           

            // SkipWhile keeps the marker line itself, so it is count 0 and the two lines after it
            // are counts 1 and 2.
            int count = 0;
            foreach (var line in lines)
            {
                // If the marker is missing, counts 1 and 2 are never reached and null is returned.
                if (count == 1)
                {
                    axisDTO = DataDtoFactory.GetXDataDto(line);
                }
                if (count == 2)
                {
                    // Fewer than three numeric matches on this line make the indexing throw;
                    // parsing uses the invariant culture, so "." is the decimal mark.
                    MatchCollection matches = Regex.Matches(line, RegexPatterns.Double);
                    axisDTO.Start = double.Parse(matches[0].Value, CultureInfo.InvariantCulture);
                    axisDTO.End = double.Parse(matches[1].Value, CultureInfo.InvariantCulture);
                    axisDTO.Interval = double.Parse(matches[2].Value, CultureInfo.InvariantCulture);
                    // Stops reading once the three values are set.
                    break;
                }
                count++;
            }

            return axisDTO;
        }

        /// <summary>
        /// Reads the envelope section's X axis line and the X of every point after it; the
        /// title gets one point per X, whose Y GetYForEnvelope then fills in.
        /// </summary>
        internal AxisDTO SelectXForEnvelope(TitlesDTO aDto)
        {
            ResetStream();

            var lines = (from line in StreamReaderSequence.Lines(mStreamManager.Reader).SkipWhile(text => string.Compare("@PRESSURE-ENVELOPE:", text, true) != 0).Skip(1).Take(2)
                         select line).ToList();

            AxisDTO axisDTO = DataDtoFactory.GetXDataDto(lines[0]);
            var xValues = (from Match match in Regex.Matches(lines[1], RegexPatterns.Double)
                           select double.Parse(match.Value, CultureInfo.InvariantCulture)).ToList();
            // Start and End are the first and last X values; Interval is not set here.
            axisDTO.Start = xValues.First();
            axisDTO.End = xValues.Last();
            // Replaces the title's points with one per X value, each with its Y left at the
            // default.
            aDto.XYData = new ObservableCollection<XYDto>(xValues.Select(x => new XYDto() { X = x }));

            return axisDTO;
        }
    }
}
