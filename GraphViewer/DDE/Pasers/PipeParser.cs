/*
 * Reads a split pipe request into a category, a quantity title, a graph type and a number, then
 * uses them to pick one graph from a ResultsDTO. Initialise must run before GetGraphTitle. Time
 * graphs come from RoisCollection and are picked by their position in the list. Distance graphs
 * come from MovieRoisCollection and are picked by the number that leads their title.
 */
using System;
using System.Linq;
using System.Globalization;
using ResultReader.DTO;

namespace GraphViewer.DDE.Pasers
{
    public class PipeParser : AbstractParser
    {
        /// <summary>
        /// Compared case-insensitively with "t" and "x"; any other value makes GetGraphTitle return
        /// null.
        /// </summary>
        private string mGraphType;
        private double mValue;

        public override void Initialise(string[] parts)
        {
            // findDistanceGraph splits this on spaces and takes the third token as the pipe label,
            // which holds only while parts[0] contains no space.
            Category = "of " + parts[0] + " " + parts[2];
            // A code outside 1 to 3 leaves Title unset by this call.
            if (parts[3].Equals("1"))
            {
                Title = "pressure";
            }
            else if (parts[3].Equals("2"))
            {
                Title = "flowrate";
            }
            else if (parts[3].Equals("3"))
            {
                Title = "cavity volume";
            }

            mGraphType = parts[1];

            mValue = double.Parse(parts[4], CultureInfo.InvariantCulture);
        }

        public override TitlesDTO GetGraphTitle(ResultsDTO lDto)
        {
            TitlesDTO dto = null;
            if (mGraphType.Equals("t", StringComparison.CurrentCultureIgnoreCase))
            {
                dto = findTimeGraph(lDto);
            }
            else if (mGraphType.Equals("x", StringComparison.CurrentCultureIgnoreCase))
            {
                dto = findDistanceGraph(lDto);
            }
            return dto;
        }

        private TitlesDTO findDistanceGraph(ResultsDTO lDto)
        {
            TitlesDTO dto = null;
            //from the Gats dataset find the distance graph gives time frame.
            string[] cats = Category.Split(' ');
            string pipeLabel = cats[2];
            var findRoisDto = from rDto in lDto.MovieRoisCollection
                              where rDto.PipeNumber.Equals(pipeLabel, StringComparison.CurrentCultureIgnoreCase)
                              select rDto;
            // Single throws unless exactly one entry has this pipe number; the title search below
            // behaves the same way.
            MovieRoisDTO roisDTO = findRoisDto.Single();
            if (roisDTO != null)
            {
                var findTitlesDto = from tDto in roisDTO.Titles
                                    where (tDto.Title.StartsWith(Title,StringComparison.CurrentCultureIgnoreCase))
                                    select tDto;
                var movieTitlesDto = findTitlesDto.Single();
                if (movieTitlesDto != null)
                {
                    // The leading number of each title is parsed with the current culture, and
                    // First then takes the earliest title whose number is at least mValue; for
                    // example, titles starting "10", "20" and "30" with mValue 15 give the one
                    // starting "20".
                    var result = from aDto in movieTitlesDto.DistanceGraphDTOs
                                 where double.Parse(aDto.Title.Split(' ')[0]) >= mValue
                                 select aDto;
                    dto = result.First();
                }
            }
            return dto;
        }

        private TitlesDTO findTimeGraph(ResultsDTO lDto)
        {
            TitlesDTO dto = null;
            //findRoi
            var rois = from rDto in lDto.RoisCollection
                       where rDto.Title.EndsWith(Category, StringComparison.CurrentCultureIgnoreCase)
                       select rDto;
            RoisDTO findRoisDTO = rois.Single();
            if (findRoisDTO != null)
            {
                //find the titles match the title.
                var titles = from tDto in findRoisDTO.Titles
                             where tDto.Title.StartsWith(Title, StringComparison.CurrentCultureIgnoreCase)
                             select tDto;
                var graphTitles = titles.ToList() ;
                if (graphTitles.Count >0)
                {
                    // mValue acts as a fraction of the matches: 10 matches and 0.35 give (int)3.5
                    // = 3, while 1.0 gives 10, which is clamped to the last index, 9.
                    var index = (int)(graphTitles.Count * mValue);
                    if (index >= graphTitles.Count)
                    {
                        index = graphTitles.Count - 1;
                    }
                    dto = graphTitles[index];
                }
            }
            return dto;
        }


    }
}
