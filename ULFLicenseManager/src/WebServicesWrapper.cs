/*
 * Wraps the remote ProductService calls for licenses and contacts and shows the shared loading
 * indicator while each call runs. Each call shows LoadingSingleton.Instance first and hides it in
 * a finally block, so the indicator goes away whether the service returns or throws. Any service
 * exception reaches the caller unchanged. Disposing the wrapper also disposes that shared
 * indicator.
 */
using System;
using System.Windows.Forms;
using System.Net;
using Drarivan.ULF.LicenseManager.Dialogs;


namespace Drarivan.ULF.LicenseManager
{
    public class WebServicesWrapper : IDisposable
    {
        private Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductService productService;

        private bool disposed;
        
        /// <summary>
        /// The proxy follows the system default, and the 20-second timeout limits how long any one
        /// call below can block.
        /// </summary>
        internal WebServicesWrapper()
        {
            this.productService = new Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductService();
            this.productService.Proxy = System.Net.WebRequest.DefaultWebProxy;
            this.productService.Timeout = 20000; // 20,000 milliseconds = 20 seconds.
        }

        public void Dispose()
        {
            this.Dispose(true);
            
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The indicator is a shared singleton, so it is disposed only on an explicit Dispose call
        /// and never from the finalizer. The disposed flag stops a second Dispose from repeating
        /// the work.
        /// </summary>
        private void Dispose(bool disposing)
        {
             // Only dispose one time.
             if(!this.disposed)
             {
                  // If type is Dispose, then dispose any resources.
                  if (disposing)
                  {
                      LoadingSingleton.Instance.Dispose();
                  }
                 
             }
             this.disposed = true;
        }

        /// <summary>
        /// The finalizer passes false, so it touches no managed objects.
        /// </summary>
        ~WebServicesWrapper()
        {
             this.Dispose(false);
             
        }

        internal Drarivan.ULF.LicenseManager.licensing.drarivan.com.Contact GetContact()
        {
            try
            {
                // The indicator is shown before the request starts, so it stays up while the call
                // blocks, for as long as the timeout allows.
                LoadingSingleton.Instance.Show();

                return productService.GetContact();
            }
            finally
            {
                LoadingSingleton.Instance.Hide();
            }
        }

        internal Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense GetLicense(string accessKey)
        {
            try
            {
                LoadingSingleton.Instance.Show();

                Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense license = productService.GetLicense(accessKey);
                return license;
            }
            finally
            {
                LoadingSingleton.Instance.Hide();
            }
        }

        internal Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense[] GetLicenses()
        {
            try
            {
                LoadingSingleton.Instance.Show();

                Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense[] license = productService.GetLicenses();
                return license;
            }
            finally
            {
                LoadingSingleton.Instance.Hide();
            }
        }

        /// <summary>
        /// All four arguments go to the service unchanged. The result is whatever array the service
        /// returns, because this method does not check it.
        /// </summary>
        internal Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense[] ActivateLicenses(string[] currentAccessKeys, string[] newAccessKeys, short[] platforms, string hardware)
        {
            try
            {
                LoadingSingleton.Instance.Show();

                Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense[] license = productService.ActivateLicenses(currentAccessKeys, newAccessKeys, platforms, hardware);
                return license;
            }
            finally
            {
                LoadingSingleton.Instance.Hide();
            }
        }

        internal Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense ActivateLicense(string accessKey, short[]platforms, string hardware)
        {
            try
            {
                LoadingSingleton.Instance.Show();

                Drarivan.ULF.LicenseManager.licensing.drarivan.com.ProductLicense license = productService.ActivateLicense(accessKey, platforms, hardware);
                return license;
            }
            finally
            {
                LoadingSingleton.Instance.Hide();
            }
        }
    }
}
