namespace Telbetec.FiscalPrinterComm
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    /// <summary>Basic information about native library.</summary>
    public sealed class LibraryInformation
    {
        /// <summary>Native library name.</summary>
        private const string NativeLibraryNameConstant = "eKasaEFoxComm.dll";

        /// <summary>Value in version structure, which indicates start of verInfo structure.</summary>
        private const uint versionStructureSignature = 0xFEEF04BD;

        /// <summary>Value in version structure, which is structure version.</summary>
        private const uint versionStructureVersion = 0x00010000;

        /// <summary>Gets the name of library.</summary>
        public string NativeLibraryName { get; } = NativeLibraryNameConstant;

        /// <summary>Initializes a new instance of the <see cref="LibraryInformation"/> class.</summary>
        private LibraryInformation(Version nativeLibraryVersion, Version wrapperVersion)
        {
            this.NativeLibraryVersion = nativeLibraryVersion;
            this.WrapperVersion = wrapperVersion;
        }

        /// <summary>Gets the version of native library.</summary>
        public Version NativeLibraryVersion { get; }

        /// <summary>Gets the version of the wrapper.</summary>
        public Version WrapperVersion { get; }

        /// <summary>Reads the information about library.</summary>
        /// <returns>Information about native library; the native version is null if it could not be read.</returns>
        public static LibraryInformation ReadLibraryInformation()
        {
            // Both versions come from this assembly: the native one from its embedded resource,
            // the wrapper one from the assembly version.
            var executingAssembly = typeof(LibraryInformation).Assembly;
            var resourceFile = GetResourceFileName(executingAssembly, NativeLibraryNameConstant);
            Version nativeVersion;
            if (!string.IsNullOrEmpty(resourceFile))
            {
                // A resource that ends inside a four-byte read or inside the version block throws
                // EndOfStreamException, which becomes a null native version here. Any other
                // exception propagates to the caller.
                try
                {
                    nativeVersion = LoadVersion(executingAssembly, resourceFile);
                }
                catch (EndOfStreamException)
                {
                    nativeVersion = null;
                }
            }
            else
            {
                nativeVersion = null;
            }

            return new LibraryInformation(nativeLibraryVersion: nativeVersion, wrapperVersion: executingAssembly.GetName().Version);
        }

        /// <summary>
        /// Returns the first manifest resource whose name ends with the file name, ignoring case,
        /// so a prefixed resource name still matches. Returns null when none does.
        /// </summary>
        private static string GetResourceFileName(Assembly sourceAssembly, string file)
        {
            var allNames = sourceAssembly.GetManifestResourceNames();
            foreach (var resourceName in allNames)
            {
                if (resourceName.EndsWith(file, StringComparison.OrdinalIgnoreCase))
                {
                    return resourceName;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the part of a Windows VS_FIXEDFILEINFO block that follows its signature. value
        /// must be the structure version read right after the signature, and only 0x00010000 is
        /// accepted. File and product versions must be equal, otherwise the result is null.
        /// </summary>
        private static Version GetVersionInfo(uint value, BinaryReader br)
        {
            if (value != versionStructureVersion)
            {
                // unsupported format
                return null;
            }

            uint dwFileVersionMS = br.ReadUInt32();
            uint dwFileVersionLS = br.ReadUInt32();
            uint dwProductVersionMS = br.ReadUInt32();
            uint dwProductVersionLS = br.ReadUInt32();
            if (dwFileVersionMS != dwProductVersionMS || dwFileVersionLS != dwProductVersionLS)
            {
                // does not support variable version
                return null;
            }

            // Each DWORD holds two 16-bit parts, high word first: MS 0x00020003 and LS 0x00040005
            // give 2.3.4.5.
            return new Version(
                major: (int)(dwFileVersionMS >> 16),
                minor: (ushort)dwFileVersionMS,
                build: (int)(dwFileVersionLS >> 16),
                revision: (ushort)dwFileVersionLS);
        }

        /// <summary>
        /// Scans the resource four bytes at a time for the VS_FIXEDFILEINFO signature, so a
        /// signature only counts when it starts at a multiple of four from the stream start. Stops
        /// at the first block GetVersionInfo accepts, and returns null when the stream ends without
        /// one.
        /// </summary>
        private static Version LoadVersion(Assembly asm, string name)
        {
            Version version = null;

            using (BinaryReader br = new BinaryReader(asm.GetManifestResourceStream(name), Encoding.ASCII))
            {
                // PeekChar serves only as an end-of-stream test; all actual reads are four-byte
                // integers.
                while (br.PeekChar() >= 0 && version == null)
                {
                    uint value = br.ReadUInt32();
                    // When the word after a signature is itself a signature, it is treated as a
                    // new start. A rejected block leaves version null, and the scan goes on.
                    while (value == versionStructureSignature)
                    {
                        // read next value
                        value = br.ReadUInt32();
                        version = GetVersionInfo(value, br);
                    }
                }
            }

            return version;
        }
    }
}
