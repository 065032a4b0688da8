/*
 * Converts message objects to and from bytes. ToByte sizes the buffer with GetTypeSize, then
 * WriteObject walks the field list and WriteValue writes each value at a running offset. ToObject
 * runs the same walk through ReadValue, building arrays and nested objects as it goes. GetFields
 * and GetTypeSize store their results per type in two static dictionaries guarded by m_lock, so
 * reflection runs once per message type. Reading and writing share GetFields and GetFieldSize, so
 * a layout change always reaches both directions at once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace PokerUtil
{
    /// <summary>
    /// Serialises message classes to and from their wire bytes. Public instance fields are taken
    /// in declaration order (base class first) with no padding, little-endian as BitConverter
    /// gives them; callers swap to network order themselves where the protocol needs it.
    /// bool, byte and sbyte take 1 byte, short/ushort 2, int/uint/float 4, long/ulong/double 8,
    /// an enum its underlying type. A string takes exactly the [MyAttribute(N)] byte count (UTF-8,
    /// zero padded, read up to the first zero); a nested message class is written inline; an
    /// array field holds exactly [MyAttribute(N)] elements. Bytes missing at the end of the data
    /// read as zero, so a short buffer gives default values instead of an exception.
    /// </summary>
    public class XConvert
    {
        private const string TAG = "XConvert ";

        /// <summary>
        /// Field list per type, with base-class fields first; filled on first use and never
        /// cleared.
        /// </summary>
        private static Dictionary<Type, FieldInfo[]> m_dicFields = new Dictionary<Type, FieldInfo[]>();
        /// <summary>
        /// Byte size per type; it is stored only after every field was sized, so a type that throws
        /// during sizing is tried again on the next call.
        /// </summary>
        private static Dictionary<Type, int> m_dicSize = new Dictionary<Type, int>();
        /// <summary>
        /// Guards both dictionaries, which are not safe for concurrent writes on their own.
        /// </summary>
        private static object m_lock = new object();

        /// <summary>
        /// The buffer always has the full declared size, so unset fields and short strings come out
        /// as zeros. Example: a class with byte a, int b and [MyAttribute(4)] string s gives 1 + 4
        /// + 4 = 9 bytes, with s = "ab" in bytes 5..8 as 61 62 00 00. A null obj throws at GetType.
        /// </summary>
        public static byte[] ToByte(object obj)
        {
            Type type = obj.GetType();
            byte[] data = new byte[GetTypeSize(type)];
            int offset = 0;
            WriteObject(obj, type, data, ref offset);
            return data;
        }

        /// <summary>
        /// Reads from the start of data; the advanced offset is discarded.
        /// </summary>
        public static T ToObject<T>(byte[] data)
        {
            int offset = 0;
            return ToObject<T>(data, ref offset);
        }

        /// <summary>
        /// Reads one T at offset and moves offset past it (by the full size of T, even when the
        /// data ends earlier).
        /// </summary>
        public static T ToObject<T>(byte[] data, ref int offset)
        {
            // attrSize 0 means a string or array T reads as empty and takes no bytes; classes and
            // primitives ignore it.
            return (T)ReadValue(typeof(T), 0, data, ref offset, typeof(T).Name);
        }

        /// <summary>
        /// Same count ToByte allocates and ToObject advances offset by.
        /// </summary>
        public static int GetObjectSize<T>()
        {
            return GetTypeSize(typeof(T));
        }

        #region layout
        private static FieldInfo[] GetFields(Type type)
        {
            // The whole build runs under the lock, so two threads never build the same list at
            // once.
            lock (m_lock)
            {
                FieldInfo[] fields;
                if (m_dicFields.TryGetValue(type, out fields))
                {
                    return fields;
                }
                List<Type> chain = new List<Type>();
                // Walks up to object but excludes it, inserting at the front, so the most basic
                // class comes first: for C : B : A the order is A, B, C.
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    chain.Insert(0, t);
                }
                List<FieldInfo> lis = new List<FieldInfo>();
                foreach (Type t in chain)
                {
                    // DeclaredOnly keeps each level from listing inherited fields again;
                    // non-public fields are never read or written.
                    FieldInfo[] own = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    // Metadata order is declaration order.
                    Array.Sort(own, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                    // Sorting matters because reflection promises no field order; without it the
                    // byte layout could differ between runtimes.
                    lis.AddRange(own);
                }
                fields = lis.ToArray();
                // The cached array is shared by every caller and must not be modified.
                m_dicFields[type] = fields;
                return fields;
            }
        }

        private static int GetTypeSize(Type type)
        {
            // The lock covers only the lookup and the store, not the sum, so two threads may
            // compute the same size; both store the same total.
            lock (m_lock)
            {
                int size;
                if (m_dicSize.TryGetValue(type, out size))
                {
                    return size;
                }
            }
            int total = 0;
            foreach (FieldInfo field in GetFields(type))
            {
                // The Type.Field name is used only in exception messages.
                total += GetFieldSize(field.FieldType, GetAttrSize(field), type.Name + "." + field.Name);
            }
            lock (m_lock)
            {
                m_dicSize[type] = total;
            }
            return total;
        }

        private static int GetAttrSize(FieldInfo field)
        {
            MyAttribute attr = (MyAttribute)Attribute.GetCustomAttribute(field, typeof(MyAttribute));
            // -1 means no attribute; GetFieldSize rejects it for strings and arrays and ignores it
            // otherwise.
            return attr == null ? -1 : attr.Size;
        }

        /// <summary>
        /// Primitives and enums are checked first. For an array, the attribute is an element count
        /// multiplied by the element size: [MyAttribute(3)] int[] gives 3 * 4 = 12 bytes. Elements
        /// are sized with -1, so arrays of strings or of arrays throw.
        /// </summary>
        private static int GetFieldSize(Type type, int attrSize, string name)
        {
            int prim = GetPrimitiveSize(type);
            if (prim > 0)
            {
                return prim;
            }
            if (type == typeof(string))
            {
                if (attrSize < 0)
                {
                    throw new InvalidOperationException(TAG + "string field without MyAttribute: " + name);
                }
                return attrSize;
            }
            if (type.IsArray)
            {
                if (attrSize < 0)
                {
                    throw new InvalidOperationException(TAG + "array field without MyAttribute: " + name);
                }
                return attrSize * GetFieldSize(type.GetElementType(), -1, name);
            }
            // Any other class, including nested message types, is sized by its own fields; a
            // non-primitive struct such as decimal or char falls through to the throw.
            if (type.IsClass)
            {
                return GetTypeSize(type);
            }
            throw new InvalidOperationException(TAG + "unsupported field type " + type + ": " + name);
        }

        /// <summary>
        /// 0 is the signal for not a fixed-width primitive, and every caller branches on it.
        /// </summary>
        private static int GetPrimitiveSize(Type type)
        {
            if (type.IsEnum)
            {
                // An enum takes the size of its underlying type, so a byte-backed enum is one
                // byte.
                type = Enum.GetUnderlyingType(type);
            }
            if (type == typeof(bool) || type == typeof(byte) || type == typeof(sbyte)) return 1;
            if (type == typeof(short) || type == typeof(ushort)) return 2;
            if (type == typeof(int) || type == typeof(uint) || type == typeof(float)) return 4;
            if (type == typeof(long) || type == typeof(ulong) || type == typeof(double)) return 8;
            return 0;
        }
        #endregion

        #region write
        /// <summary>
        /// A null obj still advances offset by every field's size without copying anything, leaving
        /// zeros in the preallocated buffer.
        /// </summary>
        private static void WriteObject(object obj, Type type, byte[] data, ref int offset)
        {
            foreach (FieldInfo field in GetFields(type))
            {
                object value = obj == null ? null : field.GetValue(obj);
                WriteValue(value, field.FieldType, GetAttrSize(field), data, ref offset, type.Name + "." + field.Name);
            }
        }

        /// <summary>
        /// offset always moves by exactly the field's declared size whatever the value holds, which
        /// keeps every later field at its fixed position.
        /// </summary>
        private static void WriteValue(object value, Type type, int attrSize, byte[] data, ref int offset, string name)
        {
            int prim = GetPrimitiveSize(type);
            if (prim > 0)
            {
                // A null here comes from a null parent object or a missing array element; its
                // bytes stay zero.
                if (value != null)
                {
                    byte[] bytes = PrimitiveToBytes(value, type);
                    Array.Copy(bytes, 0, data, offset, prim);
                }
                offset += prim;
                return;
            }
            if (type == typeof(string))
            {
                int size = GetFieldSize(type, attrSize, name);
                string str = value as string;
                if (!string.IsNullOrEmpty(str))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(str);
                    // Bytes beyond size are dropped, possibly inside a multi-byte character.
                    // Example: size 4 and "héllo" encode to 6 bytes, so only 68 C3 A9 6C are
                    // written. A string that fills its slot gets no closing zero.
                    Array.Copy(bytes, 0, data, offset, Math.Min(bytes.Length, size));
                }
                offset += size;
                return;
            }
            if (type.IsArray)
            {
                Type elemType = type.GetElementType();
                Array arr = value as Array;
                // count recovers the attribute's element count from total size divided by element
                // size: [MyAttribute(3)] short[] gives 6 / 2 = 3. Math.Max only guards the
                // division.
                int count = GetFieldSize(type, attrSize, name) / Math.Max(1, GetFieldSize(elemType, -1, name));
                for (int i = 0; i < count; i++)
                {
                    // A shorter array is padded with zeroed elements and a longer one is cut to
                    // count, so the field always fills its whole slot.
                    object elem = (arr != null && i < arr.Length) ? arr.GetValue(i) : null;
                    WriteValue(elem, elemType, -1, data, ref offset, name + "[" + i + "]");
                }
                return;
            }
            // Nested message class: its fields inline; a null one is written as zeros.
            GetFieldSize(type, attrSize, name);
            // The discarded size call just before throws for structs and other unsupported types
            // before any byte is written; a nested class then goes through the same walk as the
            // top level.
            WriteObject(value, type, data, ref offset);
        }

        private static byte[] PrimitiveToBytes(object value, Type type)
        {
            // An enum is converted to its underlying numeric value so the matching branch below
            // applies.
            if (type.IsEnum)
            {
                type = Enum.GetUnderlyingType(type);
                value = Convert.ChangeType(value, type);
            }
            if (type == typeof(bool)) return new byte[] { (byte)((bool)value ? 1 : 0) };
            if (type == typeof(byte)) return new byte[] { (byte)value };
            if (type == typeof(sbyte)) return new byte[] { (byte)(sbyte)value };
            if (type == typeof(short)) return BitConverter.GetBytes((short)value);
            if (type == typeof(ushort)) return BitConverter.GetBytes((ushort)value);
            if (type == typeof(int)) return BitConverter.GetBytes((int)value);
            if (type == typeof(uint)) return BitConverter.GetBytes((uint)value);
            if (type == typeof(float)) return BitConverter.GetBytes((float)value);
            if (type == typeof(long)) return BitConverter.GetBytes((long)value);
            if (type == typeof(ulong)) return BitConverter.GetBytes((ulong)value);
            // Only double is left here, because GetPrimitiveSize admits no other type.
            return BitConverter.GetBytes((double)value);
        }
        #endregion

        #region read
        /// <summary>
        /// Mirrors WriteValue step for step and advances offset by the same declared sizes, so
        /// every field written by ToByte is read back from the same position.
        /// </summary>
        private static object ReadValue(Type type, int attrSize, byte[] data, ref int offset, string name)
        {
            int prim = GetPrimitiveSize(type);
            if (prim > 0)
            {
                // Take zero-fills bytes that lie past the data, so a short buffer reads as 0 or
                // false.
                byte[] bytes = Take(data, offset, prim);
                offset += prim;
                return BytesToPrimitive(bytes, type);
            }
            if (type == typeof(string))
            {
                int size = GetFieldSize(type, attrSize, name);
                byte[] bytes = Take(data, offset, size);
                offset += size;
                // The string ends at its first zero byte, and a slot with no zero is decoded
                // whole. Example: an 8-byte slot holding 41 42 00 ... reads as "AB".
                int len = Array.IndexOf(bytes, (byte)0);
                if (len < 0)
                {
                    len = size;
                }
                // A character the writer cut in half decodes as a replacement character at the
                // end.
                return Encoding.UTF8.GetString(bytes, 0, len);
            }
            if (type.IsArray)
            {
                Type elemType = type.GetElementType();
                int count = GetFieldSize(type, attrSize, name) / Math.Max(1, GetFieldSize(elemType, -1, name));
                // The array always has count elements, even when the data runs out.
                Array arr = Array.CreateInstance(elemType, count);
                for (int i = 0; i < count; i++)
                {
                    arr.SetValue(ReadValue(elemType, -1, data, ref offset, name + "[" + i + "]"), i);
                }
                return arr;
            }
            GetFieldSize(type, attrSize, name);
            // The nonPublic flag lets a private parameterless constructor be used, and a type with
            // none throws here. Field initialisers such as msgHead = new MsgHeadDef() run, then
            // the loop overwrites every field from data.
            object obj = Activator.CreateInstance(type, true);
            foreach (FieldInfo field in GetFields(type))
            {
                field.SetValue(obj, ReadValue(field.FieldType, GetAttrSize(field), data, ref offset, type.Name + "." + field.Name));
            }
            return obj;
        }

        /// <summary>
        /// Copies count bytes from offset; whatever lies past the end of data stays zero.
        /// </summary>
        private static byte[] Take(byte[] data, int offset, int count)
        {
            byte[] bytes = new byte[count];
            // A negative or past-the-end offset gives all zeros instead of throwing.
            if (data != null && offset < data.Length && offset >= 0)
            {
                // Example: with 6 bytes of data, offset 4 and count 4, 2 bytes are copied and the
                // last 2 stay zero.
                Array.Copy(data, offset, bytes, 0, Math.Min(count, data.Length - offset));
            }
            return bytes;
        }

        private static object BytesToPrimitive(byte[] bytes, Type type)
        {
            // bytes always has the primitive's full width from Take, so the BitConverter reads
            // never run past it.
            Type baseType = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
            object value;
            if (baseType == typeof(bool)) value = bytes[0] != 0;
            else if (baseType == typeof(byte)) value = bytes[0];
            else if (baseType == typeof(sbyte)) value = (sbyte)bytes[0];
            else if (baseType == typeof(short)) value = BitConverter.ToInt16(bytes, 0);
            else if (baseType == typeof(ushort)) value = BitConverter.ToUInt16(bytes, 0);
            else if (baseType == typeof(int)) value = BitConverter.ToInt32(bytes, 0);
            else if (baseType == typeof(uint)) value = BitConverter.ToUInt32(bytes, 0);
            else if (baseType == typeof(float)) value = BitConverter.ToSingle(bytes, 0);
            else if (baseType == typeof(long)) value = BitConverter.ToInt64(bytes, 0);
            else if (baseType == typeof(ulong)) value = BitConverter.ToUInt64(bytes, 0);
            else value = BitConverter.ToDouble(bytes, 0);
            // Enum.ToObject turns the number back into the enum type and accepts values the enum
            // does not name.
            return type.IsEnum ? Enum.ToObject(type, value) : value;
        }
        #endregion
    }
}
