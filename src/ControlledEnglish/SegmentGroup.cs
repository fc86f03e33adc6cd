using System.IO;
using System.Text;
using System.Xml.Serialization;
namespace ControlledEnglish {
    public class SegmentGroup {
        /// <summary>
        /// Data Structure for Open / Save Methods
        /// </summary>
        public TranslationData Data;

        /// <summary>
        /// Constructor :: initialises data structure
        /// </summary>
        public SegmentGroup() {
            Data = new TranslationData();
        }
        #region Public Methods

        public int GetCompletedSegmentCount() {
            int count = 0;
            for (int i = 0; i < Data.SegmentList.Count; i++) {
                // Only segments whose Status equals exactly 3 count as completed.
                if (Data.SegmentList[i].Status == 3) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Keeps, for each ID in the first file, the segment with the highest Status across all
        /// files; segments absent from the first file are dropped.
        /// </summary>
        public void CombineTwoPartiallyTranslatedFiles(string[] filesToMerge,string fileToSaveTo) {
            SegmentGroup SegGrp0 = new SegmentGroup();
            // With no input files an empty group is still saved to the target.
            if (filesToMerge.Length > 0) {
                SegGrp0.Open(filesToMerge[0]);
                for (int SegGrpCounter = 1; SegGrpCounter < filesToMerge.Length; SegGrpCounter++) {
                    SegmentGroup SegGrpCmp = new SegmentGroup();
                    SegGrpCmp.Open(filesToMerge[SegGrpCounter]);
                    for (int i = 0; i < SegGrpCmp.Data.SegmentList.Count; i++) {
                        for (int j = 0; j < SegGrp0.Data.SegmentList.Count; j++) {
                            if (SegGrp0.Data.SegmentList[j].ID == SegGrpCmp.Data.SegmentList[i].ID) {
                                // Strictly greater, so on a tie the earlier file's segment is
                                // kept.
                                if (SegGrpCmp.Data.SegmentList[i].Status > SegGrp0.Data.SegmentList[j].Status) {
                                    SegGrp0.Data.SegmentList[j] = SegGrpCmp.Data.SegmentList[i];
                                }
                                // Ends the inner search after the first match, so only the first
                                // segment with a given ID is updated.
                                j = SegGrp0.Data.SegmentList.Count;
                            }
                        }
                    }
                }
            }
            SegGrp0.Save(fileToSaveTo);
        }
        /// <summary>
        /// Method to save the Segment Group to file
        /// </summary>
        /// <param name="filename">path and filename to save Segment Group to</param>
        public void Save(string filename) {
            //create and initiate the serialiser
            XmlSerializer serializer = new XmlSerializer(typeof(TranslationData));

            StringBuilder sb = new StringBuilder();
            StringWriter writer = new StringWriter(sb);

            //write translation data to string
            serializer.Serialize(writer, this.Data);

            // StreamWriter overwrites an existing file at this path, in the UTF-16 that the
            // StringWriter's XML declaration names.
            StreamWriter sw = new StreamWriter(filename, false, Encoding.Unicode);
            sw.Write(sb.ToString());
            sw.Close();

            //close the writer
            writer.Close();

        }

        /// <summary>
        /// Method to Open translation data and read it to a Segment Group object
        /// </summary>
        /// <param name="filename">String with path and filename to read from</param>
        public void Open(string filename) {
            // Reset first so a failed read does not leave the previous file's data in place.
            Data = new TranslationData();
            XmlSerializer serializer = new XmlSerializer(typeof(TranslationData));

            StreamReader SR = new StreamReader(filename);
            StringReader Reader = new StringReader(SR.ReadToEnd());
            SR.Close();

            Data = (TranslationData)serializer.Deserialize(Reader);
            Reader.Close();

        }



        /// <summary>
        /// Appends every segment of every file in order, with no check for duplicate IDs.
        /// </summary>
        public void MergeTranslationGroups(string[] filesToMerge, string MergedFile) {
            SegmentGroup newMergedData = new SegmentGroup();

            for (int i = 0; i < filesToMerge.Length; i++) {
                SegmentGroup SegGrpIter = new SegmentGroup();
                SegGrpIter.Open(filesToMerge[i]);

                for (int j = 0; j < SegGrpIter.Data.SegmentList.Count; j++) {
                    newMergedData.Data.SegmentList.Add(SegGrpIter.Data.SegmentList[j]);
                }
            }

            newMergedData.Save(MergedFile);
        }



        #endregion

    }
}
