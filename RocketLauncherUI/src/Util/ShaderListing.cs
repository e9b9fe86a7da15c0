using System;
using System.Collections.Generic;
using System.IO;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Builds the shader choices for the Shader_Name setting from the shaders installed with
    /// RocketLauncher.
    /// </summary>
    public static class ShaderListing
    {
        /// <summary>
        /// One entry per shader file in the Media\Shaders folder of RocketLauncher, named after
        /// the file without its extension and sorted by name. A missing folder gives an empty
        /// list.
        /// </summary>
        public static List<ComboBoxItemString> loadShaders()
        {
            List<ComboBoxItemString> shaders = new List<ComboBoxItemString>();
            String shadersFolder = BaseWindow.RLUIini.rlfolder + "\\Media\\Shaders";
            if (Directory.Exists(shadersFolder))
            {
                List<String> names = new List<String>();
                foreach (String file in Directory.GetFiles(shadersFolder))
                {
                    String name = Path.GetFileNameWithoutExtension(file);
                    if (!names.Contains(name)) names.Add(name);
                }
                names.Sort();
                foreach (String name in names)
                {
                    shaders.Add(new ComboBoxItemString(name, name));
                }
            }
            return shaders;
        }
    }
}
