/*
 * Builds a piece of JSON text in memory by passing each write, put, begin and end call to a
 * JsonWriter that writes into a StringWriter, so the text accumulates in that writer's
 * StringBuilder. That StringBuilder is the fragment's only state: ToString, WriteTo, Equals and
 * GetHashCode all read it, and Write(JsonFragment) copies another fragment's builder into this
 * one's writer. The JsonWriter tracks nesting and commas, so calls must follow its order rules,
 * for example ObjectKey before each value inside an object.
 */
using System;
using System.IO;
using System.Text;
using Wellezo.Core.JsonUtil;

namespace Wellezo.Core.JsonUtil
{
    public class JsonFragment : IEquatable<JsonFragment>, IJsonWriter
    {
        /// <summary>
        /// GetStringBuilder hands back this writer's own buffer without copying; WriteTo, Equals,
        /// GetHashCode and Write(JsonFragment) all read the text through it.
        /// </summary>
        private StringWriter stringWriter;
        private JsonWriter jsonWriter;
        
        public JsonFragment()
        {
            StringBuilder sb = new StringBuilder(64);
            this.stringWriter = new StringWriter(sb);
            // Pretty printing is off, so the writer adds no newlines or indentation to the
            // fragment text.
            this.jsonWriter = new JsonWriter(this.stringWriter, false);
        }
        
        /// <summary>
        /// Get a fragment built from a serialized json string.
        /// </summary>
        /// <param name="json"> The serialized json from which to create the fragment. </param>
        public JsonFragment(string json)
        {
            this.stringWriter = new StringWriter();
            this.jsonWriter = new JsonWriter(this.stringWriter, false);
            // The text goes through the writer's validator, so malformed JSON throws
            // ArgumentException here, and a null string throws when the writer reads its Length.
            jsonWriter.WriteSerialized(json);
        }
        
        public void WriteNull()
        {
            jsonWriter.WriteNull();
        }

        public void Write(bool b)
        {
            jsonWriter.Write(b);
        }

        public void Write(int i)
        {
            jsonWriter.Write(i);
        }

        public void Write(long l)
        {
            jsonWriter.Write(l);
        }

        public void Write(float f)
        {
            jsonWriter.Write(f);
        }

        public void Write(double d)
        {
            jsonWriter.Write(d);
        }

        public void Write(string str)
        {
            jsonWriter.Write(str);
        }

        public void WriteSerialized(string str)
        {   
            jsonWriter.WriteSerialized(str);
        }

        /// <summary>
        /// Write another json fragment, either as a value inside of an 
        /// object, if not writing an object key, or otherwise as a value.
        /// For example, if someFragment.ToString() == "{\"key\":123,\"array\":[1,2,3,\"str\"]}"
        /// then someMainFragment.Write(someFragment) gives:
        /// "{\"keyA\":{\"key\":123,\"array\":[1,2,3,\"str\"]}}"
        /// </summary>
        /// <param name="json">Json.</param>
        public void Write(JsonFragment json)
        {
            // The other fragment's text is copied unchanged and skips the validator, so its
            // brackets are not pushed onto this writer's group stack. The characters are copied at
            // call time, so later writes to the other fragment do not show up here. A null
            // argument throws NullReferenceException when its stringWriter is read.
            WriteSerialized(json.stringWriter.GetStringBuilder(), false /* don't validate */);
        }

        /// <summary>
        /// Begins sequence of json array data.
        /// </summary>
        /// <param name="length">
        /// No-op, maintains compatibility with WriteSerialized:Array method.
        /// </param>
        public void ArrayBegin(int length = 0)
        {
            jsonWriter.ArrayBegin(length);
        }

        public void ArrayEnd()
        {
            jsonWriter.ArrayEnd();
        }

        /// <summary>
        /// Begins sequence of json object data
        /// </summary>
        /// <param name="length">
        /// No-op, maintains compatibility with WriteSerialized:Object method.
        /// </param>
        public void ObjectBegin(int length = 0)
        {
            jsonWriter.ObjectBegin(length);
        }

        public void ObjectEnd()
        {
            jsonWriter.ObjectEnd();
        }

        public void ObjectKey(string str)
        {
            jsonWriter.ObjectKey(str);
        }

        public void WriteSerialized(StringBuilder sb, bool validate = true)
        {
            jsonWriter.WriteSerialized(sb, validate);
        }

        public void WriteTo(StringBuilder sb)
        {
            // Appends the current text one character at a time and leaves this fragment's buffer
            // as it was, so writing can continue afterwards.
            StringBuilder thisSB = this.stringWriter.GetStringBuilder();
            for (int i = 0; i < thisSB.Length; i++)
            {
                sb.Append(thisSB[i]);
            }
        }
        
        // Convenience functions
        public void PutNull(string key)
        {
            jsonWriter.PutNull(key);
        }
        
        public void Put(string key, bool b)
        {
            jsonWriter.Put(key, b);
        }

        public void Put(string key, int i)
        {
            jsonWriter.Put(key, i);
        }

        public void Put(string key, long l)
        {
            jsonWriter.Put(key, l);
        }

        public void Put(string key, float f)
        {
            jsonWriter.Put(key, f);
        }

        public void Put(string key, double d)
        {
            jsonWriter.Put(key, d);
        }

        public void Put(string key, string str)
        {
            jsonWriter.Put(key, str);
        }

        public void PutSerialized(string key, string str)
        {
            jsonWriter.PutSerialized(key, str);
        }

        public void Put(string key, JsonFragment json)
        {
            // ObjectKey writes any pending comma and sets the key flag, so Write then places the
            // fragment as that key's value.
            ObjectKey(key);
            Write(json);
        }

        public override bool Equals(object obj)
        {
            // Null and non-fragments fail the is test and return false. Fragments are equal only
            // when their texts have the same length and the same character at every index.
            if (obj is JsonFragment)
            {
                StringBuilder thisSB = this.stringWriter.GetStringBuilder();
                StringBuilder objSB = ((JsonFragment)obj).stringWriter.GetStringBuilder();
                if (thisSB.Length != objSB.Length)
                {
                    return false;
                }
                
                for (int i = 0; i < thisSB.Length; i++)
                {
                    if (thisSB[i] != objSB[i])
                    {
                        return false;
                    }
                }
                    
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the full text, so fragments that Equals treats as equal get equal hash codes;
            // the string is rebuilt on each call.
            return this.stringWriter.GetStringBuilder().ToString().GetHashCode();
        }
        
        public bool Equals(JsonFragment fragment)
        {
            // Uses the same text comparison as Equals(object), without the type test.
            StringBuilder thisSb = this.stringWriter.GetStringBuilder();
            StringBuilder otherSb = fragment.stringWriter.GetStringBuilder();
            if (thisSb.Length != otherSb.Length)
            {
                return false;
            }
            
            int thisLength = thisSb.Length;
            for (int i = 0; i < thisLength; i++)
            {
                if (thisSb[i] != otherSb[i])
                {
                    return false;
                }
            }
            
            return true;
        }
        
        public override string ToString()
        {
            // Returns the whole text so far, including any arrays or objects not yet closed.
            return this.stringWriter.ToString();
        }
    }
}
