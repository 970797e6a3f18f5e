using System;
using System.IO;

namespace meldaVan.Common.Extensions
{
	/// <summary>
	/// Adds various read and write utility methods to a Stream implementation .
	/// </summary>
	public static class StreamExtensions
	{
		/// <summary>
		/// Size of the working buffer.
		/// </summary>
		private const int BufferSize = 4096;

		/// <summary>
		/// Read the exact number of buffer from Stream.
		/// </summary>
		/// <param name="stream">Stream to read from (required).</param>
		/// <param name="length">Number of bytes to read (required).</param>
		/// <returns>Buffer with at the number of bytes requested.</returns>
		/// <remarks>
		/// This method is necessary because Stream.Read method will return number of buffer
		/// read fewer than the length of the buffer allocated because of network fragmentation.
		/// </remarks>
		/// <exception cref="IOException">if Stream returns EOF before specified number of buffer were read.</exception>
		public static byte[] ReadExact(this Stream stream, int length)
		{
			byte[] buffer = new byte[length];
			int offset = 0;
			while (offset < length)
			{
				// Each request is capped at 1 MiB, so reading 3 MiB takes at least three calls
				// even if the stream could return more at once.
				int count = Math.Min(unchecked(length - offset), 1024 * 1024);
				count = stream.Read(buffer, offset, count);
				// Zero means end of stream; stopping before length bytes is an error rather than a
				// short buffer.
				if (count == 0)
				{
					throw new IOException($"Unexpected end of stream attempting to read: {length}");
				}
				offset += count;
			}
			return buffer;
		}

		/// <summary>
		/// Read the exact number of buffer from Stream.
		/// </summary>
		/// <param name="stream">Stream to read from (required).</param>
		/// <param name="buffer">Buffer to read into (required).</param>
		/// <param name="offset">Position in buffer to start offset (required).</param>
		/// <param name="length">Number of bytes to read (required).</param>
		/// <exception cref="IOException">if Stream returns EOF before specified number of buffer were read.</exception>
		/// <remarks>
		/// This method is necessary because Stream.Read method will return number of buffer
		/// read fewer than the length of the buffer allocated because of network fragmentation.
		/// </remarks>
		public static void ReadExact(this Stream stream, byte[] buffer, int offset, int length)
		{
			int n = 0;
			while (n < length)
			{
				// Reads land after the bytes already received, at offset + n, and ask only for
				// what is still missing.
				int count = stream.Read(buffer, offset + n, length - n);
				if (count == 0)
				{
					throw new IOException($"Unexpected end of stream attempting to read: {length}");
				}
				n += count;
			}
		}

		/// <summary>
		/// Read a single byte from the stream.
		/// </summary>
		/// <param name="stream">Stream to read from (required).</param>
		/// <returns>Value read from stream.</returns>
		public static byte ReadSingleByte(this Stream stream)
		{
			int value = stream.ReadByte();
			// ReadByte returns -1 at end of stream, which cannot be a byte value.
			if (value < 0)
			{
				throw new IOException("Unexpected end of stream attempting to read: 1");
			}
			return (byte)value;
		}

		/// <summary>
		/// Read the stream to the end and return the entire contents.
		/// </summary>
		/// <param name="stream">Stream to read from (required).</param>
		/// <returns>All the buffer in the stream from current location to end.</returns>
		/// <remarks>
		/// This method should be used with caution because it
		/// could consume all memory and may have side affects
		/// on a network stream.
		/// </remarks>
		public static byte[] ReadToEnd(this Stream stream)
		{
			byte[] buffer = new byte[BufferSize];
			int offset = 0;
			while (true)
			{
				// Doubling when full keeps the number of copies low: 4096, 8192, 16384 as data
				// arrives.
				if (offset >= buffer.Length)
				{
					Array.Resize(ref buffer, buffer.Length * 2);
				}
				int count = stream.Read(buffer, offset, buffer.Length - offset);
				if (count == 0)
				{
					// end of stream
					break;
				}
				offset += count;
			}
			// Trims the spare capacity so the returned length equals the bytes read; an empty
			// stream yields an empty array.
			Array.Resize(ref buffer, offset);
			return buffer;
		}

		/// <summary>
		/// Write all of passed buffer to Stream.
		/// </summary>
		/// <param name="stream">Stream to write to (required).</param>
		/// <param name="buffer">Buffer to write to Stream (required).</param>
		public static void WriteAll(this Stream stream, byte[] buffer) => stream.Write(buffer, 0, buffer.Length);

		/// <summary>
		/// Copy Stream to Stream.
		/// </summary>
		/// <param name="stream">Stream from (required).</param>
		/// <param name="output">Stream to (required).</param>
		/// <remarks>
		/// This copies from the current position to the end of the stream.
		/// </remarks>
		public static void CopyTo(this Stream stream,
			Stream output)
		{
			byte[] buffer = new byte[BufferSize];
			int size = buffer.Length;
			// Position and Length must both be supported, so this loop only works on seekable
			// sources; a network stream fails here.
			while (stream.Position < stream.Length)
			{
				long diff = stream.Length - stream.Position;
				if (diff < buffer.Length)
				{
					// Shrinks the request near the end: with 10000 bytes left the reads are 4096,
					// 4096, then 1808, so nothing past Length is asked for.
					size = (int)diff;
				}
				int count = stream.Read(buffer, 0, size);
				// Writes only the bytes actually returned, since Read may deliver fewer than
				// requested.
				output.Write(buffer, 0, count);
			}
		}

		/// <summary>
		/// Copies the Stream to File.
		/// </summary>
		/// <param name="stream">Stream to write to file (required).</param>
		/// <param name="filename">File to write Stream to (required).</param>
		public static void SaveToFile(this Stream stream, string filename)
		{
			using FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write);
			// Because this class declares an extension named CopyTo, overload resolution here
			// picks Stream's own instance CopyTo, which does not require a seekable source.
			stream.CopyTo(file);
		}
	}
}
