/*
 * Turns a title's y values into XY points and reads the axis settings stored next to them.
 * GetYForTitle finds the "#roi, pk" block, parses the line after the key into an AxisDTO, and
 * creates points whose x starts at XData.Start and steps by XData.Interval. GetYForEnvelope finds
 * a "#pk" block under the pressure-envelope section and only overwrites Y on points that already
 * exist. It must therefore run after GetYForTitle for the same DTO.
 */
using System;
using System.Linq;
using ResultReader.DTO;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using ResultReader.Factories;
using ResultReader.Managers;
using ResultReader.Patterns;
using System.Globalization;

namespace ResultReader.DAO
{
    class YDataDAO : AbstractDAO
    {
        public YDataDAO(StreamManger sm): base(sm) {
        }

        internal AxisDTO GetYForTitle(TitlesDTO aDto) {
            AxisDTO axisDTO = null;
            ObservableCollection<XYDto> xyDataList = new ObservableCollection<XYDto>();
            double xvalue = aDto.XData.Start;

            ResetStream();
            // The key is matched against whole lines, ignoring case.
            string key = string.Format("#{0}, {1}", aDto.RoisKey, aDto.PK);
            var dList =
                StreamReaderSequence.Lines( mStreamManager.Reader )
                                    .SkipWhile( a => string.Compare( a, key, true ) != 0 );

            // Position 0 is the key line, 1 is the axis line, and later lines hold values until
            // one contains "#" or "@".
            int pos = 0;

            foreach (var line in dList) {
                if (pos == 1) {
                    axisDTO = DataDtoFactory.GetYDataDto( line );
                }
                else if (pos > 1) {
                    if (line.Contains( "#" ) || line.Contains( "@" )) {
                        break;
                    }

                    MatchCollection valueMatch = Regex.Matches( line, RegexPatterns.Double );

                    foreach (Match m in valueMatch) {
                        // Every value on a line becomes one point with x advancing per value. For
                        // example, with Start 0, Interval 0.5 and values "1 2", the points are
                        // (0,1) and (0.5,2).
                        xyDataList.Add( new XYDto() { X = xvalue,
                            Y = Double.Parse( m.Value, CultureInfo.InvariantCulture ) } );
                        xvalue += aDto.XData.Interval;
                    }
                }

                pos++;
            }

            // If the key is missing, XYData is replaced with an empty collection and null is
            // returned.
            aDto.XYData = xyDataList;
            return axisDTO;
            //end of Y data
        }
        internal AxisDTO GetYForEnvelope(TitlesDTO aDto) {
            AxisDTO axisDTO = null;
            ObservableCollection<XYDto> xyDataList = aDto.XYData; //Envelopes are painted after Titles. There for the XYDTO must already exist

            ResetStream();
            var seekTo =
                StreamReaderSequence.Lines( mStreamManager.Reader )
                                    .SkipWhile( a => string.Compare( "@PRESSURE-ENVELOPE:", a, true ) != 0 );
            var dList =
                seekTo.SkipWhile( a => string.Compare( string.Format( "#{0}", aDto.PK ), a, true ) != 0 );

            int pos = 0;
            int xValueCounter = 0;

            foreach (var line in dList) {
                if (pos == 1) {
                    axisDTO = DataDtoFactory.GetYDataDto( line );
                }
                else if (pos > 0) {
                    if (line.Contains( "#" ) || line.Contains( "@" )) {
                        break;
                    }

                    MatchCollection valueMatch = Regex.Matches( line, RegexPatterns.Double );

                    foreach (Match m in valueMatch) {
                        // Values fill existing points in order. More envelope values than points
                        // makes the indexer throw.
                        xyDataList[xValueCounter++].Y = Double.Parse( m.Value, CultureInfo.InvariantCulture );
                    }
                }

                pos++;
            }

            aDto.XYData = xyDataList;
            return axisDTO;
        }
    }
}
