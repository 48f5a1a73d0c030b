/*
 * Checks that a class can route its binary serialization through SerializationAssistant, in both
 * the serialization constructor and GetObjectData, and still keep its own and inherited state.
 * Through IAdjustMyDeserialization, the class can also send an incoming entry that matches no
 * member to a renamed property.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GaldaLor.Synergy.Core.ModelSupport.Serialization;
using Xunit;

namespace GaldaLor.Synergy.Tests.Core
{
    public class SerializationAssistantTests
    {
        [Serializable]
        public class Base { public int Pool { get; set; } }

        [Serializable]
        public class Export : Base, IAdjustMyDeserialization
        {
            private string relativePath;
            public string RelativePath { get { return relativePath; } set { relativePath = value; } }
            [NonSerialized] public object Scratch;

            public Export() { }
            protected Export(SerializationInfo info, StreamingContext context) { SerializationAssistant.SetObjectData(this, info, context); }
            public void GetObjectData(SerializationInfo info, StreamingContext context) { SerializationAssistant.GetObjectData(this, info, context); }

            public void AdjustDeserialization(IAdjustSerializationEntries assistant)
            {
                // An entry that matches a string property named Path is sent to RelativePath, so
                // data saved under that name keeps its value.
                if (assistant.OriginalEntry.MatchesProperty<string>("Path")) assistant.ChangeTargetToProperty("RelativePath");
            }
        }

        [Fact]
        public void BinaryRoundTripKeepsOwnAndInheritedFieldsButNotNonSerializedOnes()
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new Export { Pool = 3, RelativePath = "/vol/a", Scratch = new object() });
            stream.Position = 0;
            var copy = (Export)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(3, copy.Pool);
            Assert.Equal("/vol/a", copy.RelativePath);
            // Fields marked NonSerialized are left at their default after reading.
            Assert.Null(copy.Scratch);
        }

        [Fact]
        public void OldEntryIsRedirectedToTheNewProperty()
        {
            var info = new SerializationInfo(typeof(Export), new FormatterConverter());
            // The entries are added by hand in the backing-field naming form of auto-properties,
            // with the inherited one prefixed by its declaring class.
            info.AddValue("<Path>k__BackingField", "/vol/old", typeof(string));
            info.AddValue("Base+<Pool>k__BackingField", 7);
            var export = new Export();
            SerializationAssistant.SetObjectData(export, info, new StreamingContext());
            Assert.Equal("/vol/old", export.RelativePath);
            Assert.Equal(7, export.Pool);
        }
    }
}
