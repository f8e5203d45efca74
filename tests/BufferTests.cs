/*
 * Pins the byte handling of ReadWriteBuffer and CircularBuffer: appending, reading in place,
 * bounds and overflow, text and error-code strings, pattern search, peeking and wrap-around.
 */
using System;
using Buffer;
using Xunit;

namespace Programmer.Tests
{
	public class BufferTests
	{
		[Fact]
		public void ReadWriteBufferAppendsFromOffsetAndReadsInPlace()
		{	// J1939 transport: payload bytes 1..7 follow the sequence byte
			ReadWriteBuffer rw = new ReadWriteBuffer(10);
			rw.Write(new byte[] { 0x61, 0x02 });
			// Offset 1 skips the source's first byte, so 0A 0B 0C are appended after 61 02 and the
			// count becomes 5.
			rw.WriteOffset(new byte[] { 0x01, 0x0A, 0x0B, 0x0C }, 1);
			Assert.Equal(5, rw.Count);
			Assert.Equal(new byte[] { 0x0A, 0x0B }, rw.Read(2, 2));
			Assert.Equal(0x0C, rw[4]);
			// The expected string shows the first two source bytes written from index 1, with 0x99
			// left out.
			rw.ReplaceOffset(new byte[] { 0xEE, 0xFF, 0x99 }, 2, 1);
			Assert.Equal("61 EE FF 0B 0C ", rw.ToHexString());
			// Only index 4 is left from position 4, so asking for two bytes there is out of range.
			Assert.Throws<ArgumentOutOfRangeException>(() => rw.Read(4, 2));
		}

		[Fact]
		public void ReadWriteBufferOverflowThrowsAndKeepsContentUntilReset()
		{	ReadWriteBuffer rw = new ReadWriteBuffer(4);
			rw.Write(new byte[] { 1, 2, 3 });
			// Three bytes plus two more would be five in a buffer of four, so the write throws and
			// leaves the content untouched.
			Assert.Throws<InvalidOperationException>(() => rw.WriteOffset(new byte[] { 0, 4, 5 }, 1));
			Assert.Equal("01 02 03 ", rw.ToHexString());
			rw.Reset();
			rw.Write(new byte[] { 4, 5, 6, 7 });
			Assert.Equal(4, rw.Count);
		}

		[Fact]
		public void ReadWriteBufferTextAndErrorLists()
		{	ReadWriteBuffer id = new ReadWriteBuffer(8);
			id.Write(new byte[] { 0x30, 0x33, 0x4C, 0x03 });  // KW1281 block with its 0x03 end byte
			Assert.Equal("03L", id.GetAsciiString());
			// GetAsciiString drops the 0x03 end byte, while ToAscii keeps every byte.
			Assert.Equal("03L\u0003", id.ToAscii());

			ReadWriteBuffer dtc = new ReadWriteBuffer(8);
			dtc.Write(new byte[] { 0x02, 0x34, 0x20, 0x41, 0x23, 0x60, 0x5A });
			Assert.Equal("P0234,C0123", dtc.GetDtcErrorString());

			ReadWriteBuffer kline = new ReadWriteBuffer(8);
			kline.Write(new byte[] { 0x02, 0x14, 0x23, 0xFF, 0xFF, 0x88, 0x03 });
			Assert.Equal("532", kline.GetKlineErrorString());

			ReadWriteBuffer can = new ReadWriteBuffer(8);
			can.Write(new byte[] { 0x58, 0x02, 0x02, 0x14, 0x23, 0x04, 0x01, 0x60 });
			Assert.Equal("532,1025", can.GetErrorString());
		}

		[Fact]
		public void CircularBufferFindsPatternPeeksAndConsumes()
		{	// Gasklep/Modbus: drop the bytes before the reply header, then take the reply
			CircularBuffer cb = new CircularBuffer(16);
			cb.Write(new byte[] { 0x55, 0x01 });
			cb.Write(new byte[] { 0x01, 0x03, 0x02, 0xAA });
			int index = cb.IndexOf(new byte[] { 0x01, 0x03, 0x02 });
			Assert.Equal(2, index);  // the 0x01 at 1 starts no match
			Assert.Equal(-1, cb.IndexOf(new byte[] { 0x03, 0x01 }));
			// A read with true returns the bytes without consuming them, so the count stays 6.
			Assert.Equal(new byte[] { 0x55, 0x01, 0x01, 0x03, 0x02, 0xAA }, cb.Read(cb.Count, true));
			Assert.Equal(6, cb.Count);
			Assert.Equal(new byte[] { 0x55, 0x01 }, cb.Read(index, false));
			// Asking for ten bytes when four are left returns only those four and empties the
			// buffer.
			Assert.Equal(new byte[] { 0x01, 0x03, 0x02, 0xAA }, cb.Read(10, false));
			Assert.Equal(0, cb.Count);
		}

		[Fact]
		public void CircularBufferKeepsNewestBytesAcrossWrap()
		{	CircularBuffer cb = new CircularBuffer(4);
			cb.Write(new byte[] { 1, 2, 3 });
			cb.Read(2, false);
			// Only byte 3 remains after the read, and five bytes in a capacity of four push it
			// out.
			cb.Write(new byte[] { 4, 5, 6, 7 });  // 3 4 5 6 7: the oldest byte is overwritten
			Assert.Equal(4, cb.Count);
			Assert.Equal(1, cb.IndexOf(new byte[] { 5, 6, 7 }));
			Assert.Equal(new byte[] { 4, 5, 6, 7 }, cb.Read(4, false));
		}
	}
}
