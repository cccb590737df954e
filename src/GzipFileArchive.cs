using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// This class allows you to compress and uncompress files.
/// </summary>
public static class GzipFileArchive
{
    /// <summary>
    /// Compresses the specified file into a specified file.
    /// </summary>
    /// <param name="sourceFile">Path to source file, that should be compressed.</param>
    /// <param name="targetFile">Path to target file.</param>
    public static void CompressFile(string sourceFile, string targetFile)
    {
        // Errors are swallowed, so callers get no signal and must check the target file
        // themselves.
        try
        {
            // Get path to parent directory (store folder with files)
            if (sourceFile[sourceFile.Length - 1] == Path.DirectorySeparatorChar)
            {
                // Drops one trailing separator so the stored sub path does not end with it.
                sourceFile = sourceFile.Substring(0, sourceFile.Length - 1);
            }

            string parentDirectory = sourceFile.Substring(0, sourceFile.LastIndexOf(ResourceStrings.yv(-2132071077)));

            // Start of sub path
            int startPosition = parentDirectory[parentDirectory.Length - 1] == Path.DirectorySeparatorChar 
                ? parentDirectory.Length : parentDirectory.Length + 1;

            // Create target file
            GZipStream streamFileTarget = new GZipStream(new FileStream(targetFile, FileMode.Create, FileAccess.Write, FileShare.None), CompressionMode.Compress);

            // Store main folder with all
            string subPath = sourceFile.Substring(startPosition);
            // The source path is read as a single file, producing one entry named by its sub path.
            WriteEntry(parentDirectory, subPath, streamFileTarget);

            // Close writes the gzip footer and closes the file stream; without it the archive is
            // incomplete.
            streamFileTarget.Close();
        }
        catch {}
        
        CollectMemory();
    }

    /// <summary>
    /// Unpacks specified file into a specified directory.
    /// </summary>
    /// <param name="sourceFile">Path to source file, which should be unpacked.</param>
    /// <param name="targetDirectory">Path to directory, where the files of source file should be placed.</param>
    public static void DecompressFile(string sourceFile, string targetDirectory)
    {
        // Only the first entry is extracted; any further entries are ignored.
        try
        {
            // Open file
            GZipStream streamFileSource = new GZipStream(new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.None), CompressionMode.Decompress);

            // Save all files
            ReadEntry(targetDirectory, streamFileSource);

            streamFileSource.Close();
        }
        catch { }

        CollectMemory();
    }

    /// <summary>
    /// Compress the files from the specified directory into a specified file.
    /// </summary>
    /// <param name="sourceDirectory">Path to source directory, that should be compressed.</param>
    /// <param name="targetFile">Path to target file.</param>
    public static void CompressDirectory(string sourceDirectory, string targetFile)
    {
        // Files are listed before the path is trimmed, so each file name starts with the untrimmed
        // source path.
        try
        {
            // Get files to compress
            string[] files = Directory.GetFiles(sourceDirectory, ResourceStrings.yv(-2132067472), SearchOption.AllDirectories);

            // Path to parent directory (where files are stored)
            if (sourceDirectory[sourceDirectory.Length - 1] == Path.DirectorySeparatorChar)
            {
                sourceDirectory = sourceDirectory.Substring(0, sourceDirectory.Length - 1);
            }

            // From here sourceDirectory is the base that every entry path is relative to.
            sourceDirectory = sourceDirectory.Substring(0, sourceDirectory.LastIndexOf(ResourceStrings.yv(-2132071077)));

            // Start of the subpath of files
            int startPosition = sourceDirectory[sourceDirectory.Length - 1] == Path.DirectorySeparatorChar ? sourceDirectory.Length : sourceDirectory.Length + 1;

            // Create target file
            GZipStream streamFileTarget = new GZipStream(new FileStream(targetFile, FileMode.Create, FileAccess.Write, FileShare.None), CompressionMode.Compress);

            // Store files
            foreach (string file in files)
            {
                // Cutting at startPosition yields the entry name relative to the trimmed base.
                string subPath = file.Substring(startPosition);
                WriteEntry(sourceDirectory, subPath, streamFileTarget);
            } // End foreach (...)

            streamFileTarget.Close();
        }
        catch { }

        CollectMemory();
    }

    /// <summary>
    /// Unpacks specified file into a specified directory.
    /// </summary>
    /// <param name="sourceFile">Path to source file, which should be unpacked.</param>
    /// <param name="targetDirectory">Path to directory, where the files of source file should be placed.</param>
    public static void DecompressDirectory(string sourceFile, string targetDirectory)
    {
        // Reads entries until ReadEntry returns false, at end of stream or on any error.
        try
        {
            // Open file
            GZipStream streamFileSource = new GZipStream(new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.None), CompressionMode.Decompress);

            // Save all files
            while (ReadEntry(targetDirectory, streamFileSource)) { }

            streamFileSource.Close();
        }
        catch { }

        CollectMemory();
    }

    /// <summary>
    /// Writes the file found under the specified subpath into a specified GZipStream.
    /// </summary>
    /// <param name="directory">Directory to save.</param>
    /// <param name="subPath">Subpath of current directory.</param>
    /// <param name="stream">Specified GZipStream.</param>
    private static void WriteEntry(string directory, string subPath, GZipStream stream)
    {
        // Entry layout: int32 char count, 2 bytes per char, int32 byte count, then the file bytes,
        // in machine byte order.
        try
        {
            // Read file; one that cannot be read throws before any of its entry is written, so the
            // archive stays aligned and the entry is left out.
            byte[] content = File.ReadAllBytes(Path.Combine(directory, subPath));

            // Write length of directory name
            char[] directoryNameChars = subPath.ToCharArray();
            // The count is in chars, not bytes; ReadEntry reads 2 bytes for each.
            stream.Write(BitConverter.GetBytes(directoryNameChars.Length), 0, 4);

            // Write directory name
            foreach (char dirChar in directoryNameChars)
            {
                stream.Write(BitConverter.GetBytes(dirChar), 0, 2);
            }

            // Write file length
            stream.Write(BitConverter.GetBytes(content.Length), 0, 4);

            // Write file content
            stream.Write(content, 0, content.Length);
        }
        catch {}
    }

    /// <summary>
    /// Creates specified directory or file according to the data from a specified GZipStream.
    /// </summary>
    /// <param name="path">Path to base parent folder, where the new files/directories will be created.</param>
    /// <param name="stream">Source GZipStream.</param>
    /// <returns>True if new file/directory has been created and there is a space to load the next one.</returns>
    private static bool ReadEntry(string path, GZipStream stream)
    {
        try
        {
            // Read length of directory name
            byte[] buffer = new byte[4];
            // A header shorter than 4 bytes is taken as the end of the archive.
            if (ReadFully(stream, buffer) < 4) { return false; }
            int directoryNameLength = BitConverter.ToInt32(buffer, 0);

            // Read directory name
            buffer = new byte[2];
            StringBuilder directoryNameString = new StringBuilder();

            for (int index = 0; index < directoryNameLength; index++)
            {
                // Read char
                ReadFully(stream, buffer);
                char dirChar = BitConverter.ToChar(buffer, 0);

                // Append char to the string
                directoryNameString.Append(dirChar);
            } // End for (...)

            // Get directory path
            string directory = directoryNameString.ToString();

            // Read file length
            buffer = new byte[4];
            ReadFully(stream, buffer);
            int fileLength = BitConverter.ToInt32(buffer, 0);

            // Read file content
            buffer = new byte[fileLength];
            // Read may return fewer bytes than asked, so it loops until the buffer is full or the
            // stream ends.
            int totalRead = 0;
            while (totalRead < buffer.Length)
            {
                int read = stream.Read(buffer, totalRead, buffer.Length - totalRead);
                if (read <= 0) { break; }
                totalRead += read;
            }

            // Create file
            string file = Path.Combine(path, directory);
            // An entry whose full path falls outside path is consumed but not written; true keeps
            // the caller's loop going.
            if (!IsInsideDirectory(path, file)) { return true; }
            string fileDirectory = Path.GetDirectoryName(file);
            // Directory.CreateDirectory runs only when nc returns false for the parent folder.
            if (!DirectoryHelper.DirectoryExists(fileDirectory)) { Directory.CreateDirectory(fileDirectory); }
            FileStream fileStream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None);
            // If the stream ended early, the unread tail of the buffer is written as zero bytes.
            fileStream.Write(buffer, 0, fileLength);
            fileStream.Close();

            return true;
        }
        catch { }

        // There isn't new directory/file in the source GZipStream or there was an error (that leads propably to end of the GZipStream).
        return false;
    }

    /// <summary>
    /// Reads from a specified GZipStream until the buffer is full or the stream ends; a single Read
    /// may return fewer bytes than asked.
    /// </summary>
    /// <returns>The number of bytes read.</returns>
    private static int ReadFully(GZipStream stream, byte[] buffer)
    {
        int totalRead = 0, read;
        while (totalRead < buffer.Length && (read = stream.Read(buffer, totalRead, buffer.Length - totalRead)) > 0) { totalRead += read; }
        return totalRead;
    }

    /// <summary>
    /// Determines whether the specified file lies within the specified base directory.
    /// </summary>
    /// <param name="baseDirectory">Path to base parent folder.</param>
    /// <param name="file">Path to the file.</param>
    /// <returns>True if the file is located under the base directory.</returns>
    private static bool IsInsideDirectory(string baseDirectory, string file)
    {
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
        // The trailing separator stops a sibling such as C:\app2 from matching the base C:\app.
        if (basePath[basePath.Length - 1] != Path.DirectorySeparatorChar) { basePath += Path.DirectorySeparatorChar; }
        string fullPath = Path.GetFullPath(file);
        // Compared case-insensitively, as Windows paths are.
        return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Collects all generations of memory and waits for pending finalizers.
    /// </summary>
    private static void CollectMemory()
    {
        System.GC.Collect();
        // Waiting lets finalizers of unreferenced objects, such as undisposed file streams, finish
        // before returning.
        System.GC.WaitForPendingFinalizers();
    }
} // End class
