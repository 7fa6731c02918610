/*
 * Describes one file request: the path, the text to write or the text read back, the kind of
 * operation, and a callback run with the store once it finishes.
 */
using System;
using Zenmerio.Common;

namespace Zenmerio.DataLayer
{
    public class FileIOOperation
    {
        public string Path { get; set; }
        public string Contents { get; set; }
        public FileIOOperationType OperationType { get; set; }
        public Action<IStore> Completion { get; set; }

        public FileIOOperation (string path, string contents, FileIOOperationType type, System.Action<IStore> completion = null)
        {
            Path = path;
            Contents = contents;
            OperationType = type;
            Completion = completion;
        }
    }
}
