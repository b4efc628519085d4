// Stand-in for Aspose.Email's MAPI types (a paid-licence library, not used here): the property
// data types, a MAPI property with its raw data and decoded value, and the MAPI message type.
using System;
using System.Collections.Generic;

namespace Aspose.Email.Mapi
{
    /// <summary>The MAPI property type codes; a multiple-valued type is its base type with bit 0x1000.</summary>
    public enum PropertyDataType
    {
        Unspecified = 0x0000, Null = 0x0001, Integer16 = 0x0002, Integer32 = 0x0003, Floating32 = 0x0004, Floating64 = 0x0005,
        Currency = 0x0006, FloatingTime = 0x0007, ErrorCode = 0x000A, Boolean = 0x000B, Object = 0x000D, Integer64 = 0x0014,
        String8 = 0x001E, String = 0x001F, Time = 0x0040, Guid = 0x0048, Binary = 0x0102,
        MultipleInteger16 = 0x1002, MultipleInteger32 = 0x1003, MultipleFloating32 = 0x1004, MultipleFloating64 = 0x1005,
        MultipleCurrency = 0x1006, MultipleFloatingTime = 0x1007, MultipleInteger64 = 0x1014, MultipleString8 = 0x101E,
        MultipleString = 0x101F, MultipleTime = 0x1040, MultipleGuid = 0x1048, MultipleBinary = 0x1102
    }

    public class MapiMessage
    {
    }

    /// <summary>
    /// A MAPI property: its tag (id in the high word, type in the low word) and raw data. Fixed-size
    /// multiple values lie end to end; each variable-size value (string or binary) is preceded by
    /// its byte count as a little-endian 32-bit integer. String values are UTF-16LE, String8 ASCII.
    /// </summary>
    public class MapiProperty
    {
        public MapiProperty(long tag, byte[] data)
        {
            Tag = tag;
            Data = data;
        }

        public long Tag { get; }
        public int DataType => (int)(Tag & 0xFFFF);
        public byte[] Data { get; }

        /// <summary>A string or binary multiple value as a list of its values.</summary>
        public object GetValue()
        {
            PropertyDataType iType = (PropertyDataType)DataType;
            List<object> arrValues = new List<object>();
            for (int iOffset = 0; iOffset + 4 <= Data.Length;)
            {
                int iLength = BitConverter.ToInt32(Data, iOffset);
                byte[] arrValue = new byte[iLength];
                Array.Copy(Data, iOffset + 4, arrValue, 0, iLength);
                iOffset += 4 + iLength;
                if (iType == PropertyDataType.MultipleBinary)
                {
                    arrValues.Add(arrValue);
                }
                else
                {
                    arrValues.Add((iType == PropertyDataType.MultipleString ? System.Text.Encoding.Unicode : System.Text.Encoding.ASCII).GetString(arrValue));
                }
            }
            return arrValues;
        }
    }
}
