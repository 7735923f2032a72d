/*
 * Streams JSON to a TextWriter, tracking nesting with a stack of open arrays and objects plus two
 * flags: one for a pending comma and one for a key that has been written and is waiting for its
 * value. Every value write goes through BeforeValue, which enforces the key rule and emits the
 * comma, and then AfterValue, which marks a comma as pending and clears the key flag; begin and
 * end calls wrap the same pair around brackets. WriteSerialized inserts ready-made JSON text and
 * can pass it through a character-by-character validator that shares the group stack and
 * pretty-print newlines with the rest of the writer. Bad call order throws
 * InvalidOperationException and malformed text throws ArgumentException.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace Wellezo.Core.JsonUtil
{
    public class JsonWriter : IJsonWriter
    {
	    /// <summary>
	    /// Records the kind of each open group, so closing calls, keys and colons can be checked
	    /// against the innermost one.
	    /// </summary>
	    private enum GroupType
	    {
		    Array,
		    Object
	    };

        // Settings
        private readonly TextWriter mWriter;
        /// <summary>
        /// The constructor overwrites this initializer, and the constructor's default is false.
        /// </summary>
        public bool PrettyPrint = true;
        /// <summary>
        /// Written once per nesting level after each newline when PrettyPrint is on.
        /// </summary>
        public string TabString = "	";

        // Internal state
        private readonly Stack<GroupType> groups = new Stack<GroupType>(10);
        /// <summary>
        /// True after a complete value, so the next value or key in the same group is preceded by
        /// ','.
        /// </summary>
        private bool comma = false;
        /// <summary>
        /// True between a key and its value; inside an object, BeforeValue throws if a value
        /// arrives while this is false.
        /// </summary>
        private bool objectKeyWritten = false;

        public JsonWriter(TextWriter writer, bool prettyPrint = false)
        {
            mWriter = writer;
            PrettyPrint = prettyPrint;
        }

        public void WriteNull()
        {
            BeforeValue();
            mWriter.Write("null");
	        AfterValue();
        }
        
        public void Write(bool b)
        {
            BeforeValue();
            mWriter.Write(b ? "true" : "false");
            AfterValue();
        }

        public void Write(int i)
        {
            BeforeValue();
            // Goes through the TextWriter's own Write(int), so its formatting follows that
            // writer's format provider rather than the invariant culture used for float and
            // double.
            mWriter.Write(i);
            AfterValue();
        }
        
        public void Write(long l)
        {
            BeforeValue();
            mWriter.Write(l);
            AfterValue();
        }
        
        public void Write(float f)
        {
            BeforeValue();
            // The invariant culture keeps '.' as the decimal separator, so 1.5 is written as 1.5
            // and not 1,5 under cultures that use a comma.
            mWriter.Write(Convert.ToString(f, CultureInfo.InvariantCulture));
            AfterValue();
        }
        
        public void Write(double d)
        {
            BeforeValue();
            mWriter.Write(Convert.ToString(d, CultureInfo.InvariantCulture));
            AfterValue();
        }

        public void Write(string str)
        {
	        // A null string becomes the JSON literal null, not an empty string.
	        if (str == null)
	        {
		        WriteNull();
		        return;
	        }
	        BeforeValue();
	        WriteStringEscaped(str, 0, str.Length);
	        AfterValue();
        }

        public void WriteSerialized(string str)
        {
            // Setting the key flag first makes BeforeValue accept the text even inside an object
            // with no key written, so text such as "k":1 can be written straight into an open
            // object. AfterValue clears the flag again.
            objectKeyWritten = true;
            BeforeValue ();

            // The indexer lambda lets one validator read both a string and a StringBuilder by
            // position.
            ValidateAndWriteString(str, str.Length, (s, i) => s[i]);
            
            AfterValue();
        }

        public void WriteSerialized(StringBuilder sb, bool validate = true)
        {
            objectKeyWritten = true;
            
            BeforeValue();
            // With validate false the text is copied unchecked, so any brackets in it are not
            // pushed onto the group stack, and later checks see only the writer's own groups.
            if (validate)
            {
                ValidateAndWriteString(sb, sb.Length, (str, i) => str[i]);
            }
            else
            {
                for (int i = 0; i < sb.Length; i++)
                {
                    mWriter.Write(sb[i]);
                }
            }
            
            AfterValue();
        }
        
        public void PutNull(string key)
        {
            ObjectKey(key);
            WriteNull();
        }

        public void Put(string key, bool b)
        {
            ObjectKey(key);
            Write(b);
        }

        public void Put(string key, int i)
        {
            // Example: ObjectBegin(); Put("a", 1); Put("b", true); ObjectEnd() with pretty
            // printing off gives {"a":1,"b":true}. The second ObjectKey's BeforeValue emits the
            // ',' and clears comma, so the value's own BeforeValue writes none.
            ObjectKey(key);
            Write(i);
        }
        
        public void Put(string key, long l)
        {
            ObjectKey(key);
            Write(l);
        }
        
        public void Put(string key, float f)
        {
            ObjectKey(key);
            Write(f);
        }
        
        public void Put(string key, double d)
        {
            ObjectKey(key);
            Write(d);
        }
        
        public void Put(string key, string str)
        {
            ObjectKey(key);
            Write(str);
        }

        public void PutSerialized(string key, string str)
        {
            ObjectKey(key);
            WriteSerialized(str);
        }

        public void ArrayBegin(int capacity = 0)
        {
	        // BeginSequence runs before the push, so its key and comma checks apply to the
	        // enclosing group, where the new array is itself a value.
	        BeginSequence('[');
	        groups.Push(GroupType.Array);
        }

        public void ArrayEnd()
        {
	        if (groups.Count == 0)
	        {
		        throw new InvalidOperationException("Attempted to end an array while not in an array.");
	        }
	        // The group is popped before its type is compared, so when this exception is thrown
	        // that group has already left the stack.
	        if (groups.Pop() != GroupType.Array)
	        {
		        throw new InvalidOperationException("Attempted to end an array while inside an object.");
	        }
	        // EndSequence runs after the pop, so the closing bracket is indented at the enclosing
	        // depth, and the finished array counts as a value that needs a comma before its next
	        // sibling.
	        EndSequence(']');
        }
        
        public void ObjectBegin(int capacity = 0)
        {
	        // Same order as ArrayBegin: checks against the enclosing group first, then the push.
	        BeginSequence('{');
	        groups.Push(GroupType.Object);
        }
        
        public void ObjectEnd()
        {
	        if (groups.Count == 0)
	        {
		        throw new InvalidOperationException("Attempted to end an object while not in an object.");
	        }
	        if (groups.Pop() != GroupType.Object)
	        {
		        throw new InvalidOperationException("Attempted to end an object while inside an array.");
	        }
	        EndSequence('}');
        }

        public void ObjectKey (string str)
        {
            // The key is written through BeforeValue, so a pending comma precedes it. The key flag
            // is set first so the object check in BeforeValue passes. The flag stays set after the
            // ':', allowing exactly one value. A key is allowed only directly inside an object and
            // not right after another key.
            if (groups.Count == 0 || groups.Peek() != GroupType.Object || objectKeyWritten)
            {
                throw new InvalidOperationException("Attempted to write an object key when a value was expected.");
            }
            objectKeyWritten = true;
            BeforeValue();
            WriteStringEscaped(str, 0, str.Length);
            mWriter.Write(':');
        }

        private void EmitNewline(int indent)
        {
	        // Does nothing unless PrettyPrint is on; otherwise writes a line break and then indent
	        // copies of TabString, so an indent of 2 gives a newline followed by two copies.
	        if (PrettyPrint)
	        {
		        mWriter.WriteLine();
		        for (int i = 0; i < indent; i++)
		        {
			        mWriter.Write(TabString);
		        }
	        }
        }

        private void BeforeValue()
        {
	        // The key check applies only when the innermost group is an object; at top level or
	        // inside an array any value may be written.
	        if (groups.Count > 0 && groups.Peek() == GroupType.Object && !objectKeyWritten)
	        {
		        throw new InvalidOperationException("Attempted to write a value when an object key was expected.");
	        }
	        if (comma)
	        {
		        mWriter.Write(',');
		        // The indent is the current depth, so the next entry lines up with its siblings.
		        EmitNewline(groups.Count);
	        }
	        comma = false;
        }

        private void AfterValue()
        {
	        comma = true;
	        // Ends the current key, so the next value inside an object has to be preceded by
	        // ObjectKey.
	        objectKeyWritten = false;
        }

        private void BeginSequence(char c)
        {
	        BeforeValue();
	        // The new group starts with no key written.
	        objectKeyWritten = false;
	        mWriter.Write(c);
	        // The push happens after this call returns, so groups.Count + 1 is the depth inside
	        // the new group.
	        EmitNewline(groups.Count + 1);
        }

        private void EndSequence(char c)
        {
	        // Called after the pop, so the indent matches the line that opened the group.
	        EmitNewline(groups.Count);
	        mWriter.Write(c);
	        AfterValue();
        }

        private void WriteStringEscaped(string str, int offset, int length)
        {
	        mWriter.Write('"');
	        for (int i = 0; i < length; i++)
	        {
		        // offset moves forward with i, so the characters read run from offset to offset +
		        // length - 1.
		        char c = str[offset++];
		        switch (c)
		        {
		        case '"':
			        mWriter.Write("\\\"");
			        break;
		        case '\\':
			        mWriter.Write("\\\\");
			        break;
		        case '\b':
			        mWriter.Write("\\b");
			        break;
		        case '\f':
			        mWriter.Write("\\f");
			        break;
		        case '\n':
			        mWriter.Write("\\n");
			        break;
		        case '\r':
			        mWriter.Write("\\r");
			        break;
		        case '\t':
			        mWriter.Write("\\t");
			        break;
		        default:
			        if (Char.IsControl(c))
			        {
				        mWriter.Write("\\u{0:X4}", (int)c);
			        }
			        else
			        {
				        mWriter.Write(c);
			        }
                    break;
                }
	        }	
	        mWriter.Write('"');
        }

        /// <summary>
        /// Copies the text to the writer while checking it in one pass. prevChar holds the last
        /// significant character, and each value handler leaves it at '"', 'l', 'e', a digit, ']'
        /// or '}' so that these mark a finished value the next token is checked against. Outside
        /// strings, whitespace is dropped and line breaks come from EmitNewline. Characters are
        /// written as they pass, so when an exception is thrown the text before the bad character,
        /// and any groups it opened, are already in the writer and on the stack.
        /// </summary>
        private void ValidateAndWriteString<T>(T str, int length, Func<T, int, char> indexer)
        {
            // in string
            bool inString = false;

            // in number
            bool inNumber = false;

            // we've seen a decimal in a number
            bool sawDot = false;

            // we've seen an E or e in a number - exponent symbols
            bool sawE = false;

            // last character written, ignoring whitespace
            char prevChar = ' ';

            // groups opened before this text belong to the writer and are not closed by it
            int depth = groups.Count;

            // the last string is an object key that has not yet had its colon
            bool inKey = false;
            
            for (int i = 0; i < length; i++)
            {
                char c = indexer(str, i);
                if (inNumber)
                {
                    // signs are only allowed at the beginning
                    // or immediately after an exponent symbol
                    switch (c)
                    {
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            break;
                        case '+':
                        case '-':
				            // prevChar is the number's previous character here, so in 1e-5 the '-'
				            // follows 'e' and passes, while in 1-5 it follows '1' and throws.
				            if (prevChar != 'e' && prevChar != 'E')
				            {
					            throw new ArgumentException (string.Format("Serialized json string has {0} not at beginning or immediately after exponent at index {1}.  String: {2}", c, i, str.ToString()));
				            }
				            break;
			            case '.':
				            // A dot is rejected after an earlier dot or once an exponent has
				            // started, so 1.5e2 passes but 1e2.5 throws.
				            if (sawDot || sawE)
				            {
					            throw new ArgumentException (string.Format("Serialized json string has an unexpected decimal at index {0}.  String: {1}", i, str.ToString()));
				            }
				            sawDot = true;
				            break;
			            case 'E':
			            case 'e':
				            if (sawE)
				            {
					            throw new ArgumentException (string.Format("Serialized JSON string has a number with multiple exponents at index {0}.  String: {1}", i, str.ToString()));
                            }
                            sawE = true;
                            break;
                        // delimiters mark the end of numbers
                        case ',':
                        case ']':
                        case '}':
                            // The delimiter itself is then checked and written by the structural
                            // switch below.
                            inNumber = false;
                            break;
                        case '\t':
                        case '\n':
                        case '\r':
                        case ' ':
                            // The whitespace is dropped and prevChar keeps the last digit, so
                            // another value cannot follow without a comma.
                            inNumber = false;
                            continue;
			            default:
				            throw new ArgumentException(string.Format("Unexpected character {0} in serialized JSON string at index {1}.  String: {2}", c, i, str.ToString()));
                    }
                }
                else if (inString)
                {
                    // prevChar is '\\' only when the previous character was an unescaped
                    // backslash.
                    if (prevChar == '\\')
                    {
                        switch (c)
                        {
                            case 'n':
                            case 'r':
                            case 't':
                            case '"':
                            case '/':
                            case '\\':
                            case 'b':
                            case 'f':
                                break;
                            case 'u':
                                if (length <= i + 5)
                                {
                                    throw new ArgumentException(string.Format("Unexpected end of string where hex digit is expected in serialized JSON string at index {0}.  String: {1}", i, str.ToString()));
                                }
                                // The digits are only checked here; the outer loop later reads
                                // them again as ordinary string characters and writes them.
                                for (int j = i + 1; j < i + 5; j++)
                                {
                                    char hex = indexer(str, j);
                                    if (!IsHexDigit(hex))
                                    {
                                        throw new ArgumentException(string.Format("Unexpected character {0} where hex digit expected in serialized JSON string at index {1}.  String: {2}", hex, j, str.ToString()));
                                    }
                                }
                                break;
                            default:
                                throw new ArgumentException(string.Format("Unexpected escape sequence \\{0} in JSON string at index {1}.  String: {2}", c, i - 1, str.ToString()));
                        }
                        mWriter.Write(c);
                        // Clearing prevChar stops an escaped backslash from escaping the next
                        // character, so after \\ the next quote still closes the string.
                        prevChar = ' ';
                        continue;
                    }
                    else
                    {
                        if (c == '"')
                        {
                            inString = false;
                            mWriter.Write('"');
                            // Setting prevChar to '"' marks a finished string for the comma, colon
                            // and value checks that follow.
                            prevChar = '"';
                            continue;
                        }
                        // Raw characters below U+0020 must be escaped inside strings; any other
                        // character falls through and is written below.
                        if (c < 0x20)
                        {
                            throw new ArgumentException(string.Format("Unescaped control character {0} found in JSON string at index {1}.  String: {2}", (int)c, i, str.ToString()));
                        }
                    }
                }

                // Handles structural characters, literals and the start of values, including a
                // delimiter that has just ended a number.
                if (!inNumber && !inString)
                {
                    // Like any other value, a literal cannot directly follow a finished value.
                    if ((c == 'n' || c == 'f' || c == 't') && (prevChar == ']' || prevChar == '}' || prevChar == 'e' || prevChar == 'l' || prevChar == '"' || char.IsDigit(prevChar)))
                    {
                        throw new ArgumentException(string.Format("Unexpected literal start {0} in serialized json string at index {1}.  String: {2}", c, i, str.ToString()));
                    }
                    switch (c)
                    {
                        case ' ':
                        case '\t':
                        case '\n':
                        case '\r':
                            continue;
                        case '[':
                            // An array may not start right after a finished value; it may follow
                            // '[', '{', ':', ',' or the start of the text.
                            if (prevChar == '"' || prevChar == '}' || prevChar == ']' || prevChar == 'l' || prevChar == 'e' || char.IsDigit(prevChar))
                            {
                                throw new ArgumentException (string.Format("Unexpected array start in serialized JSON string at index {0}.  String: {1}", i, str.ToString()));
                            }
                            mWriter.Write('[');
                            prevChar = '[';
                            // Pushing onto the writer's own stack lets later closes, keys and
                            // colons in the text be checked against this array.
                            groups.Push(GroupType.Array);
                            EmitNewline(groups.Count);
                            continue;
                        case ']':
				            // groups.Count == depth means the bracket would close a group opened
				            // before this text, so it is rejected, and the Pop runs only once that
				            // test passes. A bracket right after ':' or ',' is also rejected, so
				            // [1,] throws.
				            if (groups.Count == depth || groups.Pop() != GroupType.Array || prevChar == ':' || prevChar == ',')
				            {
					            throw new ArgumentException (string.Format("Serialized JSON string will unexpectedly terminate an array at index {0}.  String: {1}", i, str.ToString()));
				            }
				            // The newline comes after the pop, so the closing bracket is indented
				            // at the enclosing depth.
				            EmitNewline(groups.Count);
                            break;
                        case '{':
                            if (prevChar == '"' || prevChar == '}' || prevChar == ']' || prevChar == 'l' || prevChar == 'e' || char.IsDigit(prevChar))
                            {
                                throw new ArgumentException (string.Format("Unexpected object start in serialized JSON string at index {0}.  String: {1}", i, str.ToString()));
                            }
                            mWriter.Write('{');
                            prevChar = '{';
                            groups.Push(GroupType.Object);
                            EmitNewline(groups.Count);
                            continue;
                        case '}':
				            // inKey also rejects an object closed after a key with no colon: in
				            // {"a"} the string follows '{', is marked as a key, and the '}' then
				            // throws.
				            if (groups.Count == depth || groups.Pop() != GroupType.Object || prevChar == ':' || prevChar == ',' || inKey)
				            {
					            throw new ArgumentException (string.Format("Serialized JSON string will unexpectedly terminate an object at index {0}.  String: {1}", i, str.ToString()));
				            }
				            EmitNewline(groups.Count);
                            break;
                        case ':':
                            // A colon must follow a closed string, and if any group is open the
                            // innermost one must be an object.
                            if (prevChar != '"' || (groups.Count > 0 && groups.Peek() != GroupType.Object))
                            {
                                throw new ArgumentException (string.Format("Unexpected colon not after a string terminator for an object key at index {0}.  String: {1}", i, str.ToString()));
                            }
                            inKey = false;
                            break;
				        case ',':
                            // A comma must follow a finished value, and not a key still waiting
                            // for its colon.
                            if (inKey || (prevChar != '"' && prevChar != '}' && prevChar != ']' && prevChar != 'l' && prevChar != 'e' && !char.IsDigit(prevChar)))
				            {
                                throw new ArgumentException (string.Format("Unexpected comma in serialized JSON string at index {0}.  String: {1}", i, str.ToString()));
				            }
                            mWriter.Write(',');
                            EmitNewline(groups.Count);
                            prevChar = ',';
                            continue;
			            case 'n':
				            // length > i+3 makes sure index i+3 exists before it is read. The
				            // first three letters are written here, i moves to the last letter,
				            // and c becomes 'l', so the shared write below outputs that letter and
				            // prevChar marks a finished value.
				            if (length > i+3 && indexer(str, i+1) == 'u' && indexer(str, i+2) == 'l' && indexer(str, i+3) == 'l')
				            {
					            mWriter.Write("nul");
					            i += 3;
					            c = 'l';
				            }
				            else
				            {
					            throw new ArgumentException(string.Format("Unexpected token in serialized JSON string at index {0}.  String: {1}", i, str.ToString()));
				            }
				            break;
			            case 'f':
				            // false needs index i+4 and follows the same pattern, ending with c
				            // set to 'e'.
				            if (length > i+4 && indexer(str, i+1) == 'a' && indexer(str, i+2) == 'l' && indexer(str, i+3) == 's' && indexer(str, i+4) == 'e')
				            {
					            mWriter.Write("fals");
					            i += 4;
					            c = 'e';
				            }
				            else
				            {
					            throw new ArgumentException(string.Format("Unexpected token in serialized JSON string at index {0}.  String: {1}", i, str.ToString()));
				            }
				            break;
			            case 't':
				            if (length > i+3 && indexer(str, i+1) == 'r' && indexer(str, i+2) == 'u' && indexer(str, i+3) == 'e')
				            {
					            mWriter.Write("tru");
					            i += 3;
					            c = 'e';
				            }
				            else
				            {
					            throw new ArgumentException(string.Format("Unexpected token in serialized JSON string at index {0}.  String: {1}", i, str.ToString()));
				            }
				            break;
			            case '"':
				            if (prevChar == ']' || prevChar == '}' || prevChar == 'e' || prevChar == 'l' || prevChar == '"' || char.IsDigit(prevChar))
				            {
                                throw new ArgumentException (string.Format("Unexpected string start in serialized json string at index {0}.  String: {1}", i, str.ToString()));
				            }
                            // In {"a":"b"} the first string follows '{' and is a key, while the
                            // second follows ':' and is not; strings inside arrays are never keys.
                            inString = true;
                            // A string opening an object's entry is its key.
                            inKey = groups.Count > 0 && groups.Peek() == GroupType.Object && (prevChar == '{' || prevChar == ',');
				            break;
			            case '-':
			            case '0':
			            case '1':
			            case '2':
			            case '3':
			            case '4':
			            case '5':
			            case '6':
			            case '7':
			            case '8':
			            case '9':
				            // A number may not start right after a finished value; its dot and
				            // exponent flags are reset so each number is checked on its own.
				            if (prevChar == ']' || prevChar == '}' || prevChar == 'e' || prevChar == 'l' || prevChar == '"' || char.IsDigit(prevChar))
				            {
					            throw new ArgumentException(string.Format("Unexpected number start {0} in serialized json string at index {1}.  String: {2}", c, i, str.ToString()));
				            }
				            inNumber = true;
				            sawDot = false;
				            sawE = false;
				            break;
			            default:
				            throw new ArgumentException(string.Format("Unexpected character '{0}' in serialized JSON string at index {1}.  String: {2}", c, i, str.ToString()));
			            }
                }

                // Reached for characters inside strings and for tokens handled above with break;
                // tokens handled with continue have already been written.
                mWriter.Write(c);
                prevChar = c;
            }

            // A number may end with the text, but a string may not.
            if (inString)
            {
                throw new ArgumentException(string.Format("String unterminated in serialized JSON string.  String: {0}", str.ToString()));
            }
            if (prevChar == ',')
            {
                throw new ArgumentException(string.Format("Ending comma in serialized JSON string.  String: {0}", str.ToString()));
            }
        }
        
        static private bool IsHexDigit(char c)
        {
            // Accepts only ASCII hex digits, in either case.
            return (c >= '0' && c <= '9')
                || (c >= 'A' && c <= 'F')
                || (c >= 'a' && c <= 'f');
        }
    }
}
