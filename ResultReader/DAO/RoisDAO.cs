/*
 * Reads ROI titles from a results file through the shared stream manager. SelectAll reads the
 * header lines up to "@ROIS:", requires the first header line to parse as -995, and numbers each
 * following line from 1 up to the next line holding "@". SelectAllPressureEnvelopes reads the
 * pressure envelope section instead, taking each PK from a "#" line and the title from the line
 * after it. Both call ResetStream before reading.
 */
using System;
using System.Linq;
using ResultReader.DTO;
using System.Collections.ObjectModel;
using ResultReader.Managers;

namespace ResultReader.DAO
{
      class RoisDAO:AbstractDAO
    {

      public RoisDAO(StreamManger sm):base(sm)
        {
        }

        public ObservableCollection<RoisDTO> SelectAll()
        {
            ObservableCollection<RoisDTO> list = new ObservableCollection<RoisDTO>();

            ResetStream();

            // The marker is compared ignoring case, so "@rois:" ends the header too.
            var lines = from line in StreamReaderSequence.Lines(mStreamManager.Reader).TakeWhile(text => string.Compare("@ROIS:", text, true) != 0)
                         select line;

            var headerLines = lines.ToList();
            // An empty header makes headerLines[0] throw, and a first line that is not an integer
            // makes int.Parse throw.
            if (int.Parse(headerLines[0]) == -995)
            {
                // Each line up to one holding "@" becomes a ROI in file order, so "Inlet",
                // "Outlet" give PK 1 Inlet and PK 2 Outlet.
                var occurences = from line in StreamReaderSequence.Lines(mStreamManager.Reader).TakeWhile(text => !text.Contains("@"))
                                 select line;

                int count = 1;
                foreach (var line in occurences)
                {
                    RoisDTO rois = new RoisDTO();
                    rois.PK = count;
                    count++;
                    rois.Title = line;
                    list.Add(rois);
                }
               
            }
            else
            {
                throw new Exception("Wrong file format");
            }
            return list;
        }

        /// <summary>
        /// One envelope per "#PK" block of the "@PRESSURE-ENVELOPE:" section, titled by the line
        /// after it; empty when the file has no such section.
        /// </summary>
        public ObservableCollection<RoisDTO> SelectAllPressureEnvelopes()
        {
            ObservableCollection<RoisDTO> list = new ObservableCollection<RoisDTO>();

            ResetStream();

            // The section runs from its marker to the next line holding "@", or the end.
            var lines = (from line in StreamReaderSequence.Lines(mStreamManager.Reader).SkipWhile(text => string.Compare("@PRESSURE-ENVELOPE:", text, true) != 0).Skip(1).TakeWhile(text => !text.Contains("@"))
                         select line).ToList();

            // Stopping one short of the end keeps lines[i + 1] in range; a "#" on the last line is
            // ignored.
            for (int i = 0; i < lines.Count - 1; i++)
            {
                if (lines[i].StartsWith("#"))
                {
                    RoisDTO rois = new RoisDTO();
                    // "#3" followed by "Main" gives PK 3, title Main; text after "#" that is not
                    // an integer makes int.Parse throw.
                    rois.PK = int.Parse(lines[i].Substring(1));
                    rois.Title = lines[i + 1];
                    list.Add(rois);
                }
            }
            return list;
        }
    }
}
