/// <summary>
/// Reads a level file: big-endian numbers, and the optional fields that a record's flags announce.
/// </summary>
public class ByteArrayReader {
	private byte[] data;
	private int pos;

	public ByteArrayReader(byte[] data) {
		this.data = data;
		pos = 0;
	}

	public int ReadByte() {
		return data[pos++];
	}

	public int ReadInt16() {
		int v = (data[pos] << 8) | data[pos + 1];
		pos += 2;
		return (short)v;
	}

	public int ReadInt32() {
		int v = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
		pos += 4;
		return v;
	}

	// Each optional field is present only when its flag bit is set; otherwise it reads as 0.
	public int Read_Angle(int flags) { return (flags & 1) == 1 ? ReadInt16() : 0; }
	public int Read_Flip(int flags) { return (flags & 2) == 2 ? ReadByte() : 0; }
	public int Read_OfsX(int flags) { return (flags & 4) == 4 ? ReadInt16() : 0; }
	public int Read_OfsY(int flags) { return (flags & 8) == 8 ? ReadInt16() : 0; }
	public int Read_Tag(int flags) { return (flags & 128) == 128 ? ReadInt16() : 0; }
}
