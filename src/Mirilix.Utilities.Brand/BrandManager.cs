using System.Drawing;

namespace Mirilix.Utilities.Brand
{
    /// <summary>
    /// The company's logo and web address. The logo art is not part of this project: LogoLong is
    /// a blank placeholder of the logo's long (400 by 100) shape.
    /// </summary>
    public static class BrandManager
    {
        public const string CompanyURLlocal = "https://www.mirilix.com";

        public static readonly Image LogoLong = new Bitmap(400, 100);
    }
}
