/*
 * Base for parsers that fill Category and Title from split input parts and then pick the matching
 * graph title from a results object. Lookups ignore case under the current culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GraphViewer.DDE.Pasers
{
    public abstract class AbstractParser
    {
        public string Category { get; set; }

        public string Title { get; set; }

        public abstract void Initialise(String []parts);

        /// <summary>
        /// Needs exactly one ROI whose title ends with Category and, inside it, exactly one title
        /// starting with Title; no match or several matches at either step returns null.
        /// </summary>
        public virtual ResultReader.DTO.TitlesDTO GetGraphTitle(ResultReader.DTO.ResultsDTO lDto)
        {
            ResultReader.DTO.TitlesDTO lTitle = null;

            IEnumerable<ResultReader.DTO.RoisDTO> lRois = lDto.RoisCollection.Where(
                rDto => rDto.Title.EndsWith(Category,StringComparison.CurrentCultureIgnoreCase));

            List<ResultReader.DTO.RoisDTO> lRoisList = lRois.ToList();

            if (lRoisList.Count == 1)
            {
                ResultReader.DTO.RoisDTO lRoisDto = lRoisList[0];
                IEnumerable<ResultReader.DTO.TitlesDTO> lPossibleTitles = 
                    lRoisDto.Titles.Where(tDto => tDto.Title.StartsWith(Title, StringComparison.CurrentCultureIgnoreCase));

                List<ResultReader.DTO.TitlesDTO> lTitlesList = lPossibleTitles.ToList();
                if (lTitlesList.Count == 1)
                {
                    lTitle = lTitlesList[0];
                }

            }

            return lTitle;
        }
    }
}
