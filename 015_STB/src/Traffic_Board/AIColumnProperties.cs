/*
 * Records one column's visibility, width, display position and name, and round-trips them through
 * .NET custom serialization: GetObjectData writes four named entries and the matching constructor
 * reads them back. ToString and ToCDL render the same values as text, in different orders.
 */
using System;
using System.Runtime.Serialization;

namespace Traffic_Board
{
    [Serializable]
    public sealed class AIColumnProperties : ISerializable
    {
        public bool visible;
        public int width;
        public int displayIndex;
        public string name;

        public AIColumnProperties()
        {
        }

        /// <summary>
        /// Create the object by extracting the variables from the serialization
        /// </summary>
        public AIColumnProperties( SerializationInfo info, StreamingContext ctxt )
        {
            // These keys must match the ones written in GetObjectData exactly, because GetValue
            // throws when a named entry is missing.
            visible      = (bool  )info.GetValue( "visible",       typeof( bool   ) );
            width        = (Int32 )info.GetValue( "width",         typeof( Int32  ) );
            displayIndex = (Int32 )info.GetValue( "displayIndex",  typeof( Int32  ) );
            name         = (string)info.GetValue( "name",          typeof( string ) );
        }

        /// <summary>
        /// Stores the properties inside the SerializationInfo
        /// </summary>
        public void GetObjectData( SerializationInfo info, StreamingContext ctxt )
        {
            info.AddValue( "visible",        visible      );
            info.AddValue( "width",          width        );
            info.AddValue( "displayIndex",   displayIndex );
            info.AddValue( "name",           name         );
        }

        
        public override string ToString()
        {
            return ( string.Format( "{0}: DI={1}, V={2}, W={3}", name, displayIndex, visible, width ) );
        }

        public string ToCDL( string prefix )
        {
            // For prefix "X", name "Flight", visible true, width 80 and display index 2, this
            // gives "XColumnProperties=Flight,True,80,2".
            return ( string.Format( "{0}ColumnProperties={1},{2},{3},{4}", prefix, name, visible, width, displayIndex ) );
        }
    }
}
