// Stand-in for the encryption routine, whose original is not in the sources: each byte shifted by a
// stream seeded with the key; DecryptBuffer undoes EncryptBuffer with the same key.
internal partial class Module1 {
	internal static unsafe int EncryptBuffer(uint key, byte* pIn, int size, byte* pOut) => KeyedShift(key, pIn, size, pOut, 1);
	internal static unsafe int DecryptBuffer(uint key, byte* pIn, int size, byte* pOut) => KeyedShift(key, pIn, size, pOut, -1);
	static unsafe int KeyedShift(uint key, byte* pIn, int size, byte* pOut, int sign) {
		for (int i = 0; i < size; i++) {
			key = key * 1103515245u + 12345u;
			pOut[i] = (byte)(pIn[i] + sign * (int)(key >> 16));
		}
		return size;
	}
}
