using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace obteNix
{
    public static class ProductKey
    {
        // Internal mechanism for verifying user proper key. We do not guarantee anything about this mechanism. We reserve the right to change or
        // remove it as needed."
        [DllImport("pverify.dll", EntryPoint = "IsKeyValidd", CharSet = CharSet.Ansi)]
        public static extern int IsKeyValidd(string key);

        public static ProductKeyType GetProductType(string key)
        {
            ProductKeyType keytype = ProductKeyType.Nothing;
            try
            {
                // Null keys and keys shorter than 28 characters never reach the native check and
                // stay Nothing; otherwise its integer result is cast straight to the enum.
                if (key != null && key.Length >= 28)
                    keytype = (ProductKeyType)IsKeyValidd(key);
            }
            catch (Exception)
            {
                // Any failure of the native call yields Nothing, so callers never see an
                // exception.
                return ProductKeyType.Nothing;
            }
            return keytype;
        }

        public static ProductKeyType GetProductType()
        {
            ProductKeyType keytype = ProductKeyType.Nothing;
            try
            {
                using (var subKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\wyUpdate"))
                {
                    if (subKey != null)
                            keytype = GetProductType((string) subKey.GetValue("Product Key", null));
                    // A valid per-user key wins; the machine-wide key is read only when that key
                    // is absent or yields Nothing.
                    if (subKey == null || keytype == ProductKeyType.Nothing)
                    {
                        using (var localsubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\wyUpdate"))
                        {
                            if(localsubKey != null)
                                keytype = GetProductType((string) localsubKey.GetValue("Product Key", null));
                        }
                    }
                }
            }
            catch
            {}
            return keytype;
        }

        public static void RegisterProduct(string ProductKey)
        {
            try
            {
                // Only the per-user area is written; errors are shown, not rethrown.
                using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\wyUpdate"))
                    key.SetValue("Product Key", ProductKey, RegistryValueKind.String);            
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to register the product. Full error: \r\n\r\n" + ex.Message, "Registration failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
