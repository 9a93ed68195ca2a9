/*
 * Holds one entry from a parsed FTP directory listing. Each constructor sets a different subset of
 * the properties, and only the constructors can set them because the setters are private. Any
 * property a constructor leaves out keeps its default: null strings, false, DateTime.MinValue or
 * 0.
 */
using System;

namespace FTPUtils.Utils
{
    public class FileDetail
    {
        /// <summary>
        /// Sets only the name. The parser uses this form with ".." as a placeholder, which it later
        /// filters out.
        /// </summary>
        public FileDetail(string name)
        {
            this.Name = name;
        }

        public FileDetail(bool isDirectory, string name)
        {
            this.IsDirectory = isDirectory;
            this.Name = name;
        }

        public FileDetail(bool isDirectory, DateTime createTime, string name)
        {
            this.IsDirectory = isDirectory;
            this.CreateTime = createTime;
            this.Name = name;
        }

        public FileDetail(bool isDirectory, string name, long size)
        {
            this.IsDirectory = isDirectory;
            this.Name = name;
            this.Size = size;
        }

        public FileDetail(bool isDirectory, DateTime createTime, string name, long size)
        {
            this.IsDirectory = isDirectory;
            this.CreateTime = createTime;
            this.Name = name;
            this.Size = size;
        }

        /// <summary>
        /// Unix-style form: it keeps the raw permission flags, owner and group, but has no size, so
        /// Size stays 0.
        /// </summary>
        public FileDetail(string flags, string owner, string group, bool isDirectory, string name)
        {
            this.Flags = flags;
            this.Owner = owner;
            this.Group = group;
            this.IsDirectory = isDirectory;
            this.Name = name;
        }

        public FileDetail(string flags, string owner, string group, bool isDirectory, DateTime createTime, string name)
        {
            this.Flags = flags;
            this.Owner = owner;
            this.Group = group;
            this.IsDirectory = isDirectory;
            this.CreateTime = createTime;
            this.Name = name;
        }

        public string Flags { get; private set; }

        public string Owner { get; private set; }

        public string Group { get; private set; }

        public bool IsDirectory { get; private set; }

        /// <summary>
        /// The parser fills this from the listing's timestamp, which is the modification time shown
        /// by the server. It stays DateTime.MinValue when the timestamp could not be parsed.
        /// </summary>
        public DateTime CreateTime { get; private set; }

        public string Name { get; private set; }

        public long Size { get; private set; }
    }
}
