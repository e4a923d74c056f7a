/*
 * Holds one board column's visibility, width, display index and name, and serializes them as four
 * named values. The deserializing constructor reads back the same four keys that GetObjectData
 * writes, so renaming a key means changing both. ToCDL writes the same fields as one line of text
 * that begins with a prefix.
 */
using System;
using System.Runtime.Serialization;

namespace STB.Board
{
    [Serializable]
    public sealed class AIColumnProperties : ISerializable
    {
        public bool visible;
        public int width;
        public int displayIndex;
        public string name;

        public AIColumnProperties() { }

        public AIColumnProperties(SerializationInfo info, StreamingContext ctxt)
        {
            visible = (bool)info.GetValue("visible", typeof(bool));
            width = (int)info.GetValue("width", typeof(int));
            displayIndex = (int)info.GetValue("displayIndex", typeof(int));
            name = (string)info.GetValue("name", typeof(string));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("visible", visible);
            info.AddValue("width", width);
            info.AddValue("displayIndex", displayIndex);
            info.AddValue("name", name);
        }

        public override string ToString()
        {
            return string.Format("{0}: DI={1}, V={2}, W={3}", name, displayIndex, visible, width);
        }

        public string ToCDL( string prefix)
        {
            // Field order here is name, visible, width, displayIndex, which differs from ToString.
            // For example, prefix "X", name "Time", true, 80, 2 gives
            // "XColumnProperties=Time,True,80,2".
            return string.Format("{0}ColumnProperties={1},{2},{3},{4}", prefix, name,visible,width,displayIndex);

        }

    }

}
