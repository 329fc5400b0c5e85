/*
 * Abstract class implementing ISourceFile whose seven getters each throw NotImplementedException
 * when read. They cover the typed IAbsoluteFilePath, its string forms split into directory, file
 * name and extension parts, and the Language.
 */
using ObveVio.Path;

namespace ObveVio.CodeModel
{

    internal abstract class ISourceFileContract : ISourceFile
    {
        /// <summary>
        /// FilePath is the typed path, while the next five members return plain strings.
        /// </summary>
        public IAbsoluteFilePath FilePath
        {
            get { throw new System.NotImplementedException(); }
        }

        public string FilePathString
        {
            get { throw new System.NotImplementedException(); }
        }

        public string DirectoryPath
        {
            get { throw new System.NotImplementedException(); }
        }

        public string FileName
        {
            get { throw new System.NotImplementedException(); }
        }

        public string FileNameWithoutExtension
        {
            get { throw new System.NotImplementedException(); }
        }

        public string FileNameExtension
        {
            get { throw new System.NotImplementedException(); }
        }

        public SourceFileLanguage Language
        {
            get { throw new System.NotImplementedException(); }
        }
    }
}
