/*
 * Holds the string keys under which category, subcategory, product and image values are passed as
 * parameters.
 */
namespace ZalriVo.DeviceCheck.Services
{
    public class ParamService
    {
        public const string CategoryParamName = "CategoryParam";
        public const string SubCategoryParamName = "SubCategoryParam";
        public const string ProductParamName = "ProductParam";
        public const string ImageParamName = "ImageParamName";
    }
}
