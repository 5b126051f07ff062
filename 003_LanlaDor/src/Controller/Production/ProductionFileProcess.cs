using LanlaDor.Model.Production;
using System.IO;

namespace LanlaDor.Controller.Production
{
    /// <summary>
    /// Class managing opening/reading and writing in production files
    /// </summary>
    public abstract class ProductionFileProcess
    {
        public string m_strInputFile = string.Empty;
        public string m_strResultFile = string.Empty;
        public System.IO.FileStream m_fsFileInput = null;
        public System.IO.FileStream m_fsFileResult = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ProductionFileProcess()
        {
        }

        /// <summary>
        /// Set the name of input file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool setFileInputName(string fileName)
        {
            // Validates the path by opening and closing the file at once; the name is stored even
            // when the open fails.
            m_strInputFile = fileName;
            bool bIsOpen = openInput();
            closeInput();
            return bIsOpen;
        }

        /// <summary>
        /// Set the name of result file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool setFileResultName(string fileName)
        {
            // The name is stored before the open test, and read runs after the close whatever the
            // open returned.
            m_strResultFile = fileName;
            bool bIsOpen = openResult();
            closeResult();
            read();
            return bIsOpen;
        }

        /// <summary>
        /// Open the input file
        /// </summary>
        /// <returns></returns>
        public abstract bool openInput();

        /// <summary>
        /// Close the input file
        /// </summary>
        /// <returns></returns>
        public abstract bool closeInput();

        /// <summary>
        /// Open the result file
        /// </summary>
        /// <returns></returns>
        public abstract bool openResult();

        /// <summary>
        /// Close the result file
        /// </summary>
        /// <returns></returns>
        public abstract bool closeResult();

        /// <summary>
        /// Flush a TagInfo instance in logfile
        /// </summary>
        /// <param name="taginfo"></param>
        /// <returns></returns>
        public abstract bool flush(object taginfo);

        /// <summary>
        /// Write a TagInfo instance in logfile
        /// </summary>
        /// <param name="taginfo"></param>
        /// <returns></returns>
        public abstract bool write(object taginfo);

        /// <summary>
        /// Read informations in input file
        /// </summary>
        /// <returns></returns>
        public abstract bool read();
    }
}
