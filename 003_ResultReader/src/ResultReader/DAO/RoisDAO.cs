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

            // Reads lines from the start up to the "@ROIS:" marker; TakeWhile consumes the marker,
            // so reading then resumes just after it.
            var lines = from line in StreamReaderSequence.Lines(mStreamManager.Reader).TakeWhile(text => string.Compare("@ROIS:", text, true) != 0)
                         select line;

            var currentLine = lines.ToList();
            // The file's first line must parse as -995, or the file is rejected; a non-numeric
            // first line throws from int.Parse instead.
            if (int.Parse(currentLine[0]) == -995)
            {
                // Each line up to the next line containing "@" is one region title, numbered from
                // 1 in file order.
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
    }
}
