// Stand-in for ModelConverter, the DXF to GM model converter (not available here).
// It reads the DXF file's group-code pairs and writes one model line per entity of the
// ENTITIES section: the entity type, then its group codes and values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ModelConverter
{
    public class DxfConverter
    {
        private readonly string fileName;

        public DxfConverter(string fileName_)
        {
            fileName = fileName_;
        }

        /// <summary>
        /// Writes the model to the stream and returns its id, or 0 when the file holds no entity.
        /// </summary>
        public int ConvertToGmModel(ref MemoryStream stream)
        {
            string[] lines = File.ReadAllLines(fileName);
            List<string> entities = new List<string>();
            StringBuilder entity = null;
            bool inEntities = false;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                string code = lines[i].Trim();
                string value = lines[i + 1].Trim();
                if (code == "2" && value == "ENTITIES")
                {
                    inEntities = true;
                    continue;
                }
                if (!inEntities)
                {
                    continue;
                }
                if (code == "0")
                {
                    if (entity != null)
                    {
                        entities.Add(entity.ToString());
                        entity = null;
                    }
                    if (value == "ENDSEC")
                    {
                        inEntities = false;
                        continue;
                    }
                    entity = new StringBuilder(value);
                }
                else if (entity != null)
                {
                    entity.Append(' ').Append(code).Append('=').Append(value);
                }
            }
            if (entities.Count == 0)
            {
                return 0;
            }
            byte[] model = Encoding.UTF8.GetBytes(string.Join("\n", entities) + "\n");
            stream.Write(model, 0, model.Length);
            int id = 17;
            foreach (byte b in model)
            {
                id = unchecked(id * 31 + b);
            }
            return (id & 0x7FFFFFFF) | 1;
        }
    }
}
