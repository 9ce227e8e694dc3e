/*
 * Reads a results file into a ResultsDTO tree of regions, titles, movie pipes and pressure
 * envelopes, and on request fills a single title with its X and Y points. Each public method opens
 * its own StreamManger on the stored path and hands it to the DAOs it uses. LoadResults calls
 * GetMovieResults and GetEnvelopeResults while its own stream is still open, so several streams on
 * the same file can be open at once. Child DTOs are linked back to their parent results and
 * regions, so later calls can reach pipe geometry through them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using ResultReader.DAO;
using ResultReader.DTO;
using ResultReader.Managers;
using ResultReader.Factories;
using ResultReader.Patterns;
using System.Text.RegularExpressions;

namespace ResultReader.BO
{
    public class ResultReader
    {
        private string mFilePath = "";


        public ResultReader(string aFilePath)
        {
            mFilePath = aFilePath;
        }

        /// <summary>
        /// Builds the whole result in a fixed order: regions, then their titles, then movie pipes,
        /// then envelopes. Each region and pipe gets a Results back-reference to the object being
        /// returned.
        /// </summary>
        public ResultsDTO LoadResults()
        {
            ResultsDTO overallResults = new ResultsDTO();
            overallResults.FilePath = mFilePath;

            ObservableCollection<RoisDTO> roisDtoList;
            
            using(StreamManger sm = new StreamManger(mFilePath))
            {
                RoisDAO rDao = new RoisDAO(sm);
                roisDtoList = rDao.SelectAll();
                foreach (var item in roisDtoList)
                {
                    item.Results = overallResults;
                }
                // Titles are read with the same stream as the regions. They must be set on every
                // region before RoisCollection is assigned below, because its setter walks each
                // region's Titles.
                this.SelectAllTitles(roisDtoList, sm);
                overallResults.MovieRoisCollection = GetMovieResults();

                foreach (var item in overallResults.MovieRoisCollection)
                {
                    item.Results = overallResults;
                }
                overallResults.EnvelopeCollection = GetEnvelopeResults(overallResults);
            }
            // Assigned last, after the titles exist, because the setter subscribes to every title
            // and caches the initial AllSelected.
            overallResults.RoisCollection = roisDtoList;
            return overallResults;
        }

        /// <summary>
        /// Fills XData and YData on the given title and returns that same instance.
        /// </summary>
        public TitlesDTO GetPointsForTitle(TitlesDTO aDto)
        { 
            using(StreamManger sm = new StreamManger(mFilePath))
            {
                XDataDAO xDao = new XDataDAO(sm);
                
                AxisDTO xdto = xDao.Select();
                aDto.XData = xdto;

                YDataDAO yDao = new YDataDAO(sm);

                aDto.YData = yDao.GetYForTitle(aDto);

            }
                return aDto;
        }
        
        /// <summary>
        /// Reads the movie pipes and, when there are any, gives each its titles, X data and time.
        /// It then turns each movie title's Y values into one graph per time step; with no pipes
        /// the collection comes back as read.
        /// </summary>
        public ObservableCollection<MovieRoisDTO> GetMovieResults()
        { 
            ObservableCollection<MovieRoisDTO> mrDtos = null;
            
            using(StreamManger sm = new StreamManger(mFilePath))
            {
                MovieDAO movieDAO = new MovieDAO(sm);
                mrDtos = movieDAO.SelectAllMovieRois();
                if (mrDtos.Count > 0)
                {
                    ObservableCollection<MovieTitlesDTO> movieTitles = movieDAO.SelectAllMovieTitles();
                    MovieTimeDTO movieTimeDTO = movieDAO.SelectMovieTime();
                    ObservableCollection<MovieXDataDTO> movieTimes = movieDAO.SelectAllMovieXData();

                    foreach (MovieRoisDTO lmrDto in mrDtos)
                    {
                        // setTitles must run before GetMovieDataForTitle below, which reads each
                        // title's MovieRois back-reference and that pipe's XData[0], set by
                        // setXData.
                        setTitles(movieTitles, lmrDto);
                        setXData(movieTimes, lmrDto);
                        lmrDto.Time = movieTimeDTO;
                    }
                    // Graph labels are times: the counter starts at Start for each movie title and
                    // grows by Interval per graph. With Start 0 and Interval 0.5 the labels read
                    // 0, 0.5, 1 and so on, followed by the time title; 0.## keeps at most two
                    // decimals.
                    double lInterval = movieTimeDTO.Interval;
                    foreach (MovieTitlesDTO movieTitle in movieTitles)
                    {
                        double lCounter = movieTimeDTO.Start;
                        List<ObservableCollection<XYDto>> lList = this.GetMovieDataForTitle(movieTitle);
                        foreach (ObservableCollection<XYDto> item in lList)
                        {
                            TitlesDTO newTitle = new TitlesDTO();
                            newTitle.isHighLowNotSet = true;
                            newTitle.Title = string.Format("{0:0.##} {1}", lCounter, movieTimeDTO.Title);
                            lCounter = lCounter + lInterval; 
                            newTitle.XYData = item;
                            newTitle.YData = DataDtoFactory.GetYDataDto(movieTitle.Title);
                            // X is named after the pipe's first X-data entry, and its start is
                            // forced to 0 to match the distances built in GetMovieDataForTitle.
                            newTitle.XData = DataDtoFactory.GetXDataDto(movieTitle.MovieRois.XData[0].Title);
                            newTitle.XData.Start = 0;
                            // Add counts the graph as ticked; unticking it afterwards brings the
                            // counts behind AllSelected down with it.
                            movieTitle.Add(newTitle);
                            newTitle.IsDrawn = false;
                        }
                    }
                }
            }

            return mrDtos;
        }

        /// <summary>
        /// Titles and the Results link are filled only when exactly two envelopes are found; any
        /// other count is returned as read.
        /// </summary>
        public ObservableCollection<RoisDTO> GetEnvelopeResults(ResultsDTO lDto)
        {
            ObservableCollection<RoisDTO> roisDtoList = null;
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                RoisDAO rDao = new RoisDAO(sm);
                TitleDAO tDao = new TitleDAO(sm);

                roisDtoList = rDao.SelectAllPressureEnvelopes();

                if (roisDtoList.Count == 2)
                {
                    foreach (var item in roisDtoList)
                    {
                        item.Results = lDto;
                        item.Titles = tDao.SelectAllForEnvelope(item);
                    }
                }
            }
            return roisDtoList;
        }
        
        private static void setXData(ObservableCollection<MovieXDataDTO> lXdataList, MovieRoisDTO lmrDto)
        {
            // Keeps the X-data entries whose MovieRoisPk equals the pipe's PK, in a new
            // collection.
            IEnumerable<MovieXDataDTO> lretrievedXdataDtos = lXdataList.Where(x => x.MovieRoisPk == lmrDto.PK);

            ObservableCollection<MovieXDataDTO> ljoinedMovieXDataDtos = new ObservableCollection<MovieXDataDTO>(lretrievedXdataDtos);

            
            lmrDto.XData = ljoinedMovieXDataDtos;
        }

        /// <summary>
        /// Same key join for titles, and it also points each matched title back at its pipe.
        /// </summary>
        private static void setTitles(ObservableCollection<MovieTitlesDTO> lTitleList, MovieRoisDTO lmrDto)
        {

            IEnumerable<MovieTitlesDTO> lretrievedTitles = lTitleList.Where(x => x.MovieRoisPk == lmrDto.PK);
            
            ObservableCollection<MovieTitlesDTO> ljoinedMovieTitlesDtos = new ObservableCollection<MovieTitlesDTO>(lretrievedTitles);

            
            lmrDto.Titles = ljoinedMovieTitlesDtos;
            foreach (MovieTitlesDTO item in ljoinedMovieTitlesDtos)
            {
                item.MovieRois = lmrDto;
            }
            
        }
        
        public MovieDTO GetMovieForTitle(MovieTitlesDTO aDto)
        {
            MovieDTO mDto = null;

            using (StreamManger sm = new StreamManger(mFilePath))
            {
                MovieDAO movieDAO = new MovieDAO(sm);
                
            }

            return mDto;
        }

        /// <summary>
        /// Uses the caller's open stream, so it works only inside LoadResults' using block.
        /// </summary>
        private void SelectAllTitles(ObservableCollection<RoisDTO> lRoisDtoList, StreamManger sm)
        {
            

            TitleDAO tDao = new TitleDAO(sm);
            
            foreach (var item in lRoisDtoList)
            {
                item.Titles = tDao.SelectAllForRois(item);
            }
        }


        /// <summary>
        /// Splits a movie title's Y values into one series per time step. X positions are evenly
        /// spaced from 0 to the pipe length: for a length of 10 with 5 points the step is 10 / 4 =
        /// 2.5, giving 0, 2.5, 5, 7.5 and 10.
        /// </summary>
        public List<ObservableCollection<XYDto>> GetMovieDataForTitle(MovieTitlesDTO lDto)
        {
            List<ObservableCollection<XYDto>> retList = new List<ObservableCollection<XYDto>>();
            int lNumberOfSets = lDto.MovieRois.XData[0].NumberOfDataItemsInSet;
            double lPipeLength = lDto.MovieRois.XData[0].PipeLength;
            List<double> lXaxisDistances = new List<double>();
            double lIntervals = lPipeLength / (lNumberOfSets - 1);
            
            lXaxisDistances.Add(0);
            for (int i = 1; i < lNumberOfSets; i++)
            {
                lXaxisDistances.Add(lXaxisDistances[i - 1] + lIntervals);
            }

            using (StreamManger sm = new StreamManger(mFilePath))
            {
                MovieDAO movieDAO = new MovieDAO(sm);

                List<string> lList = movieDAO.SelectYDataForMovie(lDto);

                StringBuilder lstring = new StringBuilder();

                // The first two lines from the DAO are skipped. The rest are joined with spaces,
                // so the last number of one line and the first of the next don't run together.
                for (int i = 2; i < lList.Count; i++)
	            {
                    lstring.Append(lList[i]);
                    lstring.Append(" ");
	            }

                // Matches are parsed with the invariant culture, so a dot is the decimal separator
                // whatever the machine's locale.
                MatchCollection lmatches = Regex.Matches(lstring.ToString(), RegexPatterns.Double);
                int xDistanceCounter = 0;
                ObservableCollection<XYDto> yDatalist = new ObservableCollection<XYDto>();
                foreach (Match item in lmatches)
                {
                    XYDto newDto = new XYDto();
                    newDto.Y = double.Parse(item.Value, CultureInfo.InvariantCulture);
                    newDto.X = lXaxisDistances[xDistanceCounter];
                    yDatalist.Add(newDto);
                    xDistanceCounter++;
                    // A series closes once it holds one value per distance. With 5 points, 12
                    // values give two full series; the last 2 never complete a set and are not
                    // returned.
                    if (xDistanceCounter == lNumberOfSets)
                    {
                        retList.Add(yDatalist);
                        yDatalist = new ObservableCollection<XYDto>();
                        xDistanceCounter = 0;
                    }
                }       
            }

            return retList;
        }

        /// <summary>
        /// Like GetPointsForTitle, but X comes from the envelope query for this title and Y from
        /// GetYForEnvelope.
        /// </summary>
        public TitlesDTO GetPointsForEnvelopeTitle(TitlesDTO aDto)
        {
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                XDataDAO xDao = new XDataDAO(sm);

                AxisDTO xdto = xDao.SelectXForEnvelope(aDto);
                aDto.XData = xdto;

                YDataDAO yDao = new YDataDAO(sm);

                aDto.YData = yDao.GetYForEnvelope(aDto);
            }
            return aDto;
        }

    }
}
