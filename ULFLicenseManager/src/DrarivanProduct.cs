namespace Drarivan.ULF.LicenseManager
{
    /// <summary>
    /// A licensed product and the components its licenses cover, known by the product's access key.
    /// </summary>
    public class DrarivanProduct
    {
        public DrarivanProduct(string accessKey, string name)
        {
            this.AccessKey = accessKey;
            this.Name = name;
            this.Components = new DrarivanComponentCollection(this);
        }

        public DrarivanProductCollection Parent { get; set; }

        public DrarivanComponentCollection Components { get; private set; }

        public string AccessKey { get; private set; }

        public string Name { get; private set; }
    }
}
