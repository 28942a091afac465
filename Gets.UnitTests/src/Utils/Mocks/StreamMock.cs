/*
 * Wraps another stream so a test can make its I/O fail on demand. Flush, Read and Write first
 * check the settable Exception property and throw that object before touching the wrapped stream.
 * The capability flags, Length, Position, Seek and SetLength always pass straight through. Setting
 * Exception back to null restores normal behaviour from the very next call, so one instance can
 * switch between working and failing within a test. The Code Contracts calls restate the argument
 * and result ranges of the Stream members they guard. Dispose is not overridden, so disposing the
 * wrapper leaves the wrapped stream open and its creator keeps ownership of it.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;

namespace Gets.UnitTests.Utils.Mocks
{
    /// <summary>
    /// A class that decorates a stream and allows to control whether the operations on the stream should fail
    /// </summary>
    public class StreamMock : Stream
    {
        #region ReadOnly properties

        /// <summary>
        /// Gets a value indicating whether the current stream supports reading.
        /// </summary>
        /// <value>true if the stream supports reading; otherwise, false.</value>
        public override bool CanRead
        {
            // Forwarded unchanged and never subject to Exception, so code that checks CanRead
            // before reading still sees the wrapped stream's real capability while a failure is
            // configured; the same holds for CanSeek and CanWrite below.
            get { return this.stream.CanRead; }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports seeking.
        /// </summary>
        /// <value>true if the stream supports seeking; otherwise, false.</value>
        public override bool CanSeek
        {
            get { return this.stream.CanSeek; }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports writing.
        /// </summary>
        /// <value>true if the stream supports writing; otherwise, false.</value>
        public override bool CanWrite
        {
            get { return this.stream.CanWrite; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears all buffers for this stream and causes any buffered data to be written to the underlying device.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">
        /// The stream does not support writing.
        /// </exception>
        public override void Flush()
        {
            // The configured exception is thrown before the wrapped stream is touched, so a
            // failing Flush writes nothing to the underlying device.
            throwOnError();
            stream.Flush();
        }

        /// <summary>
        /// When overridden in a derived class, gets the length in bytes of the stream.
        /// </summary>
        /// <value></value>
        /// <returns>A long value representing the length of the stream in bytes.</returns>
        /// <exception cref="T:System.NotSupportedException">A class derived from Stream does not support seeking.</exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override long Length
        {
            get
            {
                // The postcondition only restates what the wrapped stream already guarantees;
                // Length never consults Exception, so a test can read the size even while I/O is
                // set to fail.
                Contract.Ensures(Contract.Result<long>() >= 0);
                return stream.Length;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets or sets the position within the current stream.
        /// </summary>
        /// <value></value>
        /// <returns>The current position within the stream.</returns>
        /// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">The stream does not support seeking.</exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override long Position
        {
            get
            {
                // Position, in both directions, bypasses Exception just as Length does.
                Contract.Ensures(Contract.Result<Int64>() >= 0);
                return this.stream.Position;
            }
            set
            {
                // Negative positions are rejected by this precondition when contract checking is
                // enabled; otherwise only the wrapped stream's own validation applies.
                Contract.Requires(value >= 0);
                this.stream.Position = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class, reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
        /// </summary>
        /// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
        /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
        /// <returns>
        /// The total number of bytes read into the buffer. This can be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.
        /// </returns>
        /// <exception cref="T:System.ArgumentException">The sum of offset and count is larger than the buffer length.</exception>
        /// <exception cref="T:System.ArgumentNullException">buffer is null.</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">offset or count is negative.</exception>
        /// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">The stream does not support reading.</exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // The preconditions mirror Stream.Read: for a 10-byte buffer and offset 4, count may
            // be at most 10 - 4 = 6, and writing the bound as buffer.Length - offset avoids the
            // overflow that offset + count could hit.
            Contract.Requires(buffer != null);
            Contract.Requires(offset >= 0);
            Contract.Requires(count >= 0);
            Contract.Requires(count <= (buffer.Length - offset));
            // The result is promised to lie between 0 and count, so 0 signals the end of the
            // wrapped stream, not a failure; failures surface only as exceptions.
            Contract.Ensures(Contract.Result<int>() >= 0);
            Contract.Ensures(Contract.Result<int>() <= count);

            // Checked before reading, so on failure neither the buffer nor the wrapped stream's
            // position changes.
            throwOnError();
            return this.stream.Read(buffer, offset, count);
        }

        /// <summary>
        /// When overridden in a derived class, sets the position within the current stream.
        /// </summary>
        /// <param name="offset">A byte offset relative to the origin parameter.</param>
        /// <param name="origin">A value of type <see cref="T:System.IO.SeekOrigin"/> indicating the reference point used to obtain the new position.</param>
        /// <returns>
        /// The new position within the current stream.
        /// </returns>
        /// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">The stream does not support seeking, such as if the stream is constructed from a pipe or console output.</exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override long Seek(long offset, SeekOrigin origin)
        {
            // Seek is not guarded by Exception, so a test can rewind the wrapped stream and
            // inspect what was written while reads and writes are still set to fail.
            return this.stream.Seek(offset, origin);
        }

        /// <summary>
        /// When overridden in a derived class, sets the length of the current stream.
        /// </summary>
        /// <param name="value">The desired length of the current stream in bytes.</param>
        /// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">The stream does not support both writing and seeking, such as if the stream is constructed from a pipe or console output.</exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override void SetLength(long value)
        {
            // Like Seek, truncating or extending the wrapped stream ignores Exception.
            Contract.Requires(value >= 0);
            this.stream.SetLength(value);
        }

        /// <summary>
        /// When overridden in a derived class, writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The number of bytes to be written to the current stream.</param>
        /// <exception cref="T:System.ArgumentException">The sum of offset and count is greater than the buffer length.</exception>
        /// <exception cref="T:System.ArgumentNullException">buffer is null.</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">offset or count is negative.</exception>
        /// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">The stream does not support writing.</exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override void Write(byte[] buffer, int offset, int count)
        {
            Contract.Requires(buffer != null);
            Contract.Requires(offset >= 0);
            Contract.Requires(count >= 0);
            // Same argument rules as Read; for example, offset 0 with count equal to buffer.Length
            // writes the whole array.
            Contract.Requires(count <= (buffer.Length - offset));
            // A configured failure is raised before any byte reaches the wrapped stream, so a
            // failed Write leaves its contents and position unchanged.
            throwOnError();
            this.stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// Gets or sets the exception to throw when an operation is performed on the current stream.
        /// </summary>
        /// <value>The exception to throw when an operation is performed on the current stream.</value>
        public Exception Exception { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Throws the exception if necessary.
        /// </summary>
        private void throwOnError()
        {
            // Null means no failure. Every guarded call throws the same exception object until the
            // property is cleared, and each throw replaces that object's stack trace, so the trace
            // always points here.
            if (Exception != null)
            {
                throw Exception;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the stream
        /// </summary>
        private readonly Stream stream;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the StreamMock class.
        /// </summary>
        /// <param name="stream">The stream to decorate.</param>
        public StreamMock(Stream stream)
        {
            // The stream is stored as given; a null argument is not checked here and only shows up
            // when a member first uses it.
            this.stream = stream;
        }

        #endregion
    }
}
