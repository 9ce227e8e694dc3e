/*
 * Builds the curve title collections for a region. For an ordinary region it reads consecutive
 * title lines from the shared stream after that region's "#"-prefixed header. For an envelope it
 * builds one entry from the region itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ResultReader.Managers;
using ResultReader.DTO;
using ResultReader.Patterns;

namespace ResultReader.DAO
{
	class TitleDAO : AbstractDAO
	{
		public TitleDAO(StreamManger sm) : base(sm) {}

		internal ObservableCollection<TitlesDTO> SelectAllForRois(RoisDTO aRois)
		{
			ObservableCollection<TitlesDTO> titles = new ObservableCollection<TitlesDTO>();
			string lastRead = mStreamManager.Reader.LastRead;
			string desiredPk = "#" + aRois.PK;

			// Unless the reader's last line is already this region's header, reading advances
			// until a line equals the header, compared case-insensitively. ToList forces the lazy
			// sequence to run.
			if (lastRead != desiredPk)
			{
				var titleHeader = StreamReaderSequence.Lines(mStreamManager.Reader)
								  .TakeWhile(line => string.Compare(desiredPk, line, true) != 0);
				titleHeader.ToList();
			}

			// Titles are the following lines, stopping at the first line that contains "#" or "@".
			var titleLines = StreamReaderSequence.Lines(mStreamManager.Reader)
							 .TakeWhile(line => !line.Contains("#") && !line.Contains("@"));

			// Title PKs are 1-based positions within this region, so they repeat across regions.
			// RoisKey ties each title back to its region.
			int count = 1;
			foreach (var item in titleLines)
			{
				TitlesDTO title = new TitlesDTO();
				title.Title = item;
				title.PK = count++;
				title.RoisKey = aRois.PK;
				title.RoisDTO = aRois;
				titles.Add(title);
			}

			return titles;

		}

		/// <summary>
		/// An envelope has one curve: the envelope itself, keyed by its PK.
		/// </summary>
		internal ObservableCollection<TitlesDTO> SelectAllForEnvelope(RoisDTO aRois)
		{
			ObservableCollection<TitlesDTO> titles = new ObservableCollection<TitlesDTO>();
			TitlesDTO title = new TitlesDTO();
			title.Title = aRois.Title;
			title.PK = aRois.PK;
			title.RoisKey = aRois.PK;
			title.RoisDTO = aRois;
			titles.Add(title);
			return titles;
		}
	}
}
