/*
 * Packs up to 32 boolean flags into one int; the indexer sets, clears or reads bit positions 0 to
 * 31 and throws for any other position.
 */
using System;
namespace SELBERO.PF.BaseUi.Classes {

	internal class clsBitArray {

		public clsBitArray() {
		}

		private const int NUMBITS = 32;

		private int m_Bits;

		public bool this[int BitPos] { //Indexer Declaration
			// The arguments are available through the "value" parameter.
			set {
				BitPosValid(BitPos);
				if (value) {
					m_Bits = (m_Bits | 1 << BitPos);
				} else {
					// Example: clearing bit 3 ANDs with ~8, which leaves the other bits unchanged.
					m_Bits = (m_Bits & ~(1 << BitPos));
				}
			}
			get {
				BitPosValid(BitPos);
				return (m_Bits & (1 << BitPos)) != 0;
			}
		}

		private void BitPosValid(int BitPos) {
			if (BitPos < 0 || BitPos >= NUMBITS) {
				throw new ArgumentOutOfRangeException();
			}
		}

		public void Clear() {
			m_Bits = 0;
		}
	}
}
