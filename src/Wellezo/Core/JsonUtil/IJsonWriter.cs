/*
 * Declares the calls for writing JSON one piece at a time: scalars and nulls through Write and
 * WriteNull, text that is already serialized through WriteSerialized, arrays and objects as begin
 * and end pairs, and object members through ObjectKey or the Put and PutSerialized calls, which
 * take the key together with the value.
 */
using System.Text;

namespace Wellezo.Core.JsonUtil
{
    /// <summary>
    /// The calls shared by JsonWriter, which streams JSON out, and JsonFragment, which builds it in memory.
    /// </summary>
    public interface IJsonWriter
    {
        void WriteNull();
        void Write(bool b);
        void Write(int i);
        void Write(long l);
        void Write(float f);
        void Write(double d);
        void Write(string str);
        void WriteSerialized(string str);
        void WriteSerialized(StringBuilder sb, bool validate = true);
        void ArrayBegin(int length = 0);
        void ArrayEnd();
        void ObjectBegin(int length = 0);
        void ObjectEnd();
        void ObjectKey(string str);
        void PutNull(string key);
        void Put(string key, bool b);
        void Put(string key, int i);
        void Put(string key, long l);
        void Put(string key, float f);
        void Put(string key, double d);
        void Put(string key, string str);
        void PutSerialized(string key, string str);
    }
}
