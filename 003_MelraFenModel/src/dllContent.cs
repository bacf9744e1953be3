/*
 * Builds a new name-to-string lookup table on every call to dllList and returns it. Each key is a
 * fixed identifier spelled as shown, such as "crcdll", and each value is a constant string.
 * Because each call builds a fresh dictionary, a caller may change its copy without affecting
 * later callers, at the cost of rebuilding it each time.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

namespace MelraFen.Model
{
    public class dllContent
    {
        /// <summary>
        /// Keys are compared by exact, case-sensitive text with the default comparer, so a lookup
        /// must match the spelling shown. TryGetValue avoids the KeyNotFoundException that the
        /// indexer throws on an unknown name.
        /// </summary>
        public Dictionary<string, string> dllList()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            
            // Dictionary.Add throws ArgumentException on a repeated key, so a new entry must use a
            // name not already in the list. Changing a value means editing its existing line.
            list.Add("BouncyCastleCryptodll", "f75f2eb885fe9c8f56b73907014d41ba");
            list.Add("cfcadlldll", "9ebf0af9f1f6f7eafb7a30b4eb3e4f0f");
            list.Add("crcdll", "659438585da88fd9ad5db99f46740c38");
            list.Add("Db4objectsDb4odll", "67f2a75a2d4f58261c7f6182a90ccef1");
            list.Add("Dewltdll", "3d1fdd7c2aef008766528faa2cac80bd");
            list.Add("MelraFenCommondll", "4c9ab99e174dd953414c5104c100529a");
            list.Add("MelraFenModeldll", "8d51dc1e676877918c443e64514894c5");
            list.Add("ICSharpCodeSharpZipLibdll", "1754be63888084c2da96a91110de55e4");
            list.Add("JpgDlldll", "ebe96c11f9e8d2c3fba76a094c4af44c");
            list.Add("mfc120ddll", "1e813a10efefcfcba3b576d1aa73fde9");
            list.Add("mfc120uddll", "91c3456ba78bcb8c2a3133e9397abcc4");
            list.Add("mfc42dll", "1177cfd6ba16fda2e41c9cc1dae8d16d");
            list.Add("MFC42DDLL", "c0426cf6d80f3aa2e6e2eef679f4d6f1");
            list.Add("mfc42udll", "c21b159e3340465312d64273a1b4e0cf");
            list.Add("MFCD42DDLL", "250e29718b0393e9495586af92d05e36");
            list.Add("mfcm120ddll", "99ace41099f2eaf7cafac7751db0b787");
            list.Add("mfcm120uddll", "3f50fe01b88953992ac4f10870e55943");
            list.Add("MFCN42DDLL", "102139358b27e1224fe69078cd7d54e2");
            list.Add("MFCO42DDLL", "0d948d26a03af4a843cf040b81fa2791");
            list.Add("msodbcdll", "8781c19edd050d12a42ab95733d63b55");
            list.Add("MSVCIRTDDLL", "c6bbcaedf5fe53cb34de441defff2f0a");
            list.Add("msvcp120ddll", "07c2b0ad8fe318e675d1b3eca90ca658");
            list.Add("msvcp60dll", "5acc1aeeabb3a9a0535b15d484261393");
            list.Add("MSVCP60DDLL", "ddafca40087a7769b916b57c64f9af8a");
            list.Add("msvcp71dll", "2a408c37eee280f2e6b59ac5fb0fe300");
            list.Add("msvcr120ddll", "94e3e4af385aa21cdb6e7b9b87121c3b");
            list.Add("msvcr71dll", "0eb17bc58936dde6c0364f2befc4a384");
            list.Add("MSVCRTDDLL", "0c00d8cd10deee7a1914f0dd4d589bfb");
            list.Add("NewtonsoftJsondll", "06c4dec4e974c48749b15c9f2dafa9f8");
            list.Add("NPOIALLdll", "0452f45104ebc968369b6220b0ed3c4c");
            list.Add("QRCoderdll", "03477aab6a00acacb467ff74117db589");
            list.Add("rsacdll", "66e16aa18866365b3ad872a2cbbdec93");
            list.Add("rsadlldll", "96b37653d23f3d62900bcb1f9aef2945");
            list.Add("SavePhotodll", "bdd4a18037df4937500c51e92b566f96");
            list.Add("sdtapidll", "b355646dd3a97771251a962726583d9f");
            list.Add("ThoughtWorksQRCodedll", "825c0d00d6c03ff49ca7c2a4c6b74d54");
            list.Add("unvellReoGriddll", "5b85476ac6de6744bc9afcc775cd0ddc");
            list.Add("Updatedll", "4ad492ea56beee288e671e0df44ca335");
            list.Add("wltrsdll", "e757a3f2329c71acb27f8a3ed9e1d72b");
            list.Add("lua51dll", "lua51dll");
            // The dictionary is returned as built, and callers should not rely on enumeration
            // following the order in which entries were added.
            return list;
        }
        
    }
}
