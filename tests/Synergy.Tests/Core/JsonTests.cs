/*
 * Round-trips objects through JSON text. AutoJson copies an object's public properties to and from
 * a JsonObject, and it honors a renaming attribute and an ignore attribute. Child lists are
 * written as arrays and rebuilt through a factory that creates and attaches each child. The
 * parser's value types are pinned down too: whole numbers come back as long, other numbers as
 * double, and date-like text stays a string.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using Xunit;

namespace GaldaLor.Synergy.Tests.Core
{
    public class JsonTests
    {
        class Widget : IPopulateJsonObject
        {
            private readonly List<Widget> parts = new List<Widget>();

            public string Name { get; set; }
            public int Count { get; set; }
            public double Size { get; set; }
            /// <summary>
            /// This property is saved under the key "ON" instead of a name taken from the property.
            /// </summary>
            [AutoJson.FieldName("ON")]
            public bool Enabled { get; set; }
            [AutoJson.Ignore]
            public string Scratch { get; set; }
            public List<Widget> Parts { get { return parts; } }

            public void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
            {
                AutoJson.SaveStateToJsonObject(this, json, settings);
                // The parts list gets its own array under the key "parts", and the load side reads
                // it back by the same key.
                json["parts"] = parts.SaveChildrenToJsonArray(settings);
            }

            public void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
            {
                AutoJson.LoadStateFromJsonObject(this, json, settings);
                // The factory must add the new part to the list itself and return it; the loader
                // then fills the returned object from one array element.
                json.LoadChildrenFrom("parts", () => { var part = new Widget(); parts.Add(part); return part; }, settings);
            }
        }

        [Fact]
        public void ObjectSavesToJsonTextAndLoadsBack()
        {
            var original = new Widget { Name = "shelf", Count = 24, Size = 1.5, Enabled = true, Scratch = "temp" };
            original.Parts.Add(new Widget { Name = "drive", Count = 2 });

            var json = new JsonObject();
            original.SaveStateToJsonObject(json);
            string text = json.ToString();
            var copy = new Widget();
            copy.LoadStateFromJsonObject((JsonObject)SimpleJson.DeserializeObject(text));

            Assert.Contains("\"ON\":true", text);
            Assert.DoesNotContain("temp", text);
            Assert.Equal("shelf", copy.Name);
            Assert.Equal(24, copy.Count);
            Assert.Equal(1.5, copy.Size);
            Assert.True(copy.Enabled);
            Assert.Null(copy.Scratch);
            Assert.Equal("drive", Assert.Single(copy.Parts).Name);
            Assert.Equal(2, copy.Parts[0].Count);
        }

        enum Tier { Gold, Silver, Bronze }

        class Plan
        {
            public Tier Level { get; set; }
            public int? Limit { get; set; }
        }

        [Fact]
        public void EnumAndEmptyNullableFieldsLoadBackFromTheirOwnSavedText()
        {
            var json = new JsonObject();
            AutoJson.SaveStateToJsonObject(new Plan { Level = Tier.Bronze, Limit = null }, json, null);
            // Limit starts at 5 so the test can see that a saved null overwrites it rather than
            // being skipped.
            var copy = new Plan { Limit = 5 };
            AutoJson.LoadStateFromJsonObject(copy, (JsonObject)SimpleJson.DeserializeObject(json.ToString()), null);

            Assert.Equal(Tier.Bronze, copy.Level);
            Assert.Null(copy.Limit);
        }

        [Fact]
        public void ParsingGivesJsonTypesAndRefusesBrokenText()
        {
            var parsed = (JsonObject)SimpleJson.DeserializeObject("{\"n\":3,\"x\":2.5,\"d\":\"2014-01-02T00:00:00\",\"a\":[{\"k\":null}]}");

            // Integers are read as long, so comparing against an int 3 would not be equal.
            Assert.Equal(3L, parsed["n"]);
            Assert.Equal(2.5, parsed["x"]);
            Assert.Equal("2014-01-02T00:00:00", parsed["d"]);
            var inner = Assert.IsType<JsonObject>(Assert.Single(Assert.IsType<JsonArray>(parsed["a"])));
            Assert.Null(inner["k"]);

            object result;
            Assert.False(SimpleJson.TryDeserializeObject("{\"n\":", out result));
            // Truncated text and a null input both return false rather than throwing.
            Assert.False(SimpleJson.TryDeserializeObject(null, out result));
        }
    }
}
