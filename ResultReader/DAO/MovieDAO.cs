/*
 * Parses the movie sections of a result file into DTO collections for binding. The section markers
 * imply the layout ROIs, titles, time, x-data, then y-data. SelectAllMovieRois and
 * SelectYDataForMovie rewind the stream themselves. SelectAllMovieTitles, SelectMovieTime and
 * SelectAllMovieXData do not rewind: each reads from the reader's current position up to a line
 * containing the next section's marker. Those three are therefore meant to run in file order after
 * the ROIs read. Lines of the form "#n" carry the ROI key that links entries across sections.
 */
using ResultReader.DTO;
using ResultReader.Managers;
using ResultReader.Patterns;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace ResultReader.DAO {
    class MovieDAO : AbstractDAO {
        public MovieDAO(StreamManger sm) : base(sm) { }

        /// <summary>
        /// Select all movie x data
        /// </summary>
        internal ObservableCollection<MovieXDataDTO> SelectAllMovieXData() {
            ObservableCollection<MovieXDataDTO> movieXDataDTOs = new ObservableCollection<MovieXDataDTO>();

            // Reads from wherever the time section read left the reader, up to the y-data marker.
            var dList = 
                StreamReaderSequence.Lines(mStreamManager.Reader)
                                    .TakeWhile(a => !a.Contains("@YDATA-MOVIE:"));
            List<string> lines = dList.ToList();

            int movieRoisPk = -1;
            // The first line is the section title and is copied onto every entry, so an empty
            // section throws here.
            string title = lines[0];

            for (int index = 1; index < lines.Count; index++)
            {
                var s = lines[index];
                if (s.StartsWith("#"))
                {
                    // A "#n" line sets the ROI key for the data lines that follow it. Lines before
                    // any "#" keep the key -1.
                    movieRoisPk = int.Parse(s.Substring(1));
                    continue;
                }

                MovieXDataDTO movieXDataDTO = new MovieXDataDTO();
                movieXDataDTO.MovieRoisPk = movieRoisPk;
                movieXDataDTO.Title = title;

                // A data line needs at least two RegexPatterns.Double matches: the first must
                // parse as an integer count and the second is the pipe length. Extra matches are
                // ignored.
                MatchCollection datalineMatch = Regex.Matches(s, RegexPatterns.Double);
                movieXDataDTO.NumberOfDataItemsInSet = int.Parse(datalineMatch[0].Value, CultureInfo.InvariantCulture);
                movieXDataDTO.PipeLength = double.Parse(datalineMatch[1].Value, CultureInfo.InvariantCulture);

                movieXDataDTOs.Add(movieXDataDTO);
            }

            return movieXDataDTOs;
        }
        internal MovieTimeDTO SelectMovieTime() {
            MovieTimeDTO movieTimeDTO = new MovieTimeDTO();

            var dList = 
                StreamReaderSequence.Lines(mStreamManager.Reader)
                                    .TakeWhile(a => !a.Contains("@XDATA-MOVIE:"));
            List<string> lines = dList.ToList();
            // The section must hold exactly a title line and one timing line. Anything else is
            // rejected rather than guessed at.
            if (lines.Count != 2) {
                throw new Exception( "Faulty @TIME-MOVIE: Section" );
            }
            movieTimeDTO.Title = lines[0];
            // The start, end and interval are the first three numeric matches on the timing line,
            // in that order.
            MatchCollection movieTimings = Regex.Matches(lines[1], RegexPatterns.Double);
            movieTimeDTO.Start = double.Parse(movieTimings[0].Value, CultureInfo.InvariantCulture);
            movieTimeDTO.End = double.Parse(movieTimings[1].Value, CultureInfo.InvariantCulture);
            movieTimeDTO.Interval = double.Parse( movieTimings[2].Value, CultureInfo.InvariantCulture );

            return movieTimeDTO;
        }
        internal ObservableCollection<MovieTitlesDTO> SelectAllMovieTitles() {
            ObservableCollection<MovieTitlesDTO> movieTitlesDTOList = new ObservableCollection<MovieTitlesDTO>(  );

            var dList = 
                StreamReaderSequence.Lines(mStreamManager.Reader)
                                    .TakeWhile(a => !a.Contains("@TIME-MOVIE:"));
            List<string> lines = dList.ToList();

            int movieRoisPk = -1;
            int titlePk = -1;
            for (int index = 0; index < lines.Count; index++) {
                var s = lines[index];
                // Each "#n" line restarts title numbering at 1 under ROI n. For example, "#3",
                // "A", "B" gives (3,1,A) and (3,2,B). Titles before any "#" get ROI -1 and numbers
                // -1, 0 and so on.
                if (s.StartsWith( "#" )) {
                    movieRoisPk = int.Parse( s.Substring( 1 ) );
                    titlePk = 1;
                    continue;
                }

                MovieTitlesDTO movieTitlesDTO = new MovieTitlesDTO();
                movieTitlesDTO.MovieRoisPk = movieRoisPk;
                movieTitlesDTO.Pk = titlePk++;
                movieTitlesDTO.Title = s;
                movieTitlesDTOList.Add( movieTitlesDTO );
            }

            return movieTitlesDTOList;
        }
        /// <summary>
        /// Select all movie ROIs
        /// </summary>
        internal ObservableCollection<MovieRoisDTO> SelectAllMovieRois() {
            ResetStream();

            ObservableCollection<MovieRoisDTO> movieRoisDTOs = new ObservableCollection<MovieRoisDTO>();

            // The marker comparison ignores case. SkipWhile yields the marker line itself, which
            // is why the loop below starts at index 1.
            var seekTo =
                StreamReaderSequence.Lines( mStreamManager.Reader )
                                    .SkipWhile( a => string.Compare( "@ROIS-MOVIE:", a, true ) != 0 );
            var dList =
                seekTo.TakeWhile( a => !a.Contains( "@TITLES-MOVIE:" ) );

            int key = 1; //First PK is suppose to be 1. FK from Xdata
            List<string> lines = dList.ToList();

            for (int i = 1; i < lines.Count; i++) {
                MovieRoisDTO movieRoisDTO = new MovieRoisDTO();
                movieRoisDTO.PipeNumber = lines[i];
                // Keys follow line order, so the n-th pipe line gets key n.
                movieRoisDTO.PK = key++;
                movieRoisDTOs.Add( movieRoisDTO );
            }

            return movieRoisDTOs;
        }
        internal List<string> SelectYDataForMovie(MovieTitlesDTO aMovieTitleDto) {
            List<string> yDataList = null;
            // For example, ROI 2 and title 3 give the key "#2, 3".
            string yDataKey = string.Format( "#{0}, {1}", aMovieTitleDto.MovieRois.PK, aMovieTitleDto.Pk );

            ResetStream();
            var seekTo =
                StreamReaderSequence.Lines( mStreamManager.Reader )
                                    .SkipWhile( a => string.Compare( "@YDATA-MOVIE:", a, true ) != 0 );

            var dList =
                seekTo.SkipWhile( a => string.Compare( yDataKey, a, true ) != 0 );

            // Keeps the key line itself, then following lines until one contains "#" or "@". The
            // returned list starts with the key line, or is empty if the key is never found.
            var dl =
                dList.TakeWhile( a => ( !a.Contains( "#" ) && !a.Contains( "@" ) ) || a.Contains( yDataKey ) );

            yDataList = dl.ToList();

            return yDataList;
        }
    }
}
