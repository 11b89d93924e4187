/*
 * Checks ModelHelper's conversion of a DXF file. ToGmModel writes one line per entity into the
 * stream, rewinds it and returns a nonzero id. ToGmModelString gives the same text in Base64 with
 * the same id. A missing file gives 0, an empty stream and an empty string.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class ModelHelperTests
    {
        /// <summary>
        /// DXF holds group codes and values on alternate lines. The one LINE entity here should
        /// come out as its name followed by code=value pairs, with the section markers dropped.
        /// </summary>
        private const string Dxf = "0\nSECTION\n2\nENTITIES\n0\nLINE\n8\nDUCT\n10\n0.0\n20\n0.0\n11\n5.0\n21\n0.0\n0\nENDSEC\n0\nEOF\n";

        [Fact]
        public void ToGmModel_ConvertsTheDxfEntitiesAndRewindsTheStream()
        {
            string dxf = Path.GetTempFileName();
            File.WriteAllText(dxf, Dxf);
            var stream = new MemoryStream();

            int id = ModelHelper.ToGmModel(dxf, stream);

            Assert.NotEqual(0, id);
            // A position of 0 lets the caller read the model without seeking back first.
            Assert.Equal(0, stream.Position);
            Assert.Equal("LINE 8=DUCT 10=0.0 20=0.0 11=5.0 21=0.0\n", new StreamReader(stream).ReadToEnd());

            Assert.Equal(id, ModelHelper.ToGmModelString(dxf, out string model));
            Assert.Equal("LINE 8=DUCT 10=0.0 20=0.0 11=5.0 21=0.0\n", Encoding.UTF8.GetString(Convert.FromBase64String(model)));
        }

        [Fact]
        public void MissingFile_GivesNoModel()
        {
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
            var stream = new MemoryStream();

            Assert.Equal(0, ModelHelper.ToGmModel(missing, stream));
            Assert.Equal(0, stream.Length);
            Assert.Equal(0, ModelHelper.ToGmModelString(missing, out string model));
            Assert.Equal(string.Empty, model);
        }
    }
}
