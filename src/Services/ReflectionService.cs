namespace ZalriVo.DeviceCheck.Services
{
    public static class ReflectionService
    {
        /// <summary>
        /// Gets the prop value.
        /// </summary>
        /// <returns>The prop value.</returns>
        /// <param name="src">Source.</param>
        /// <param name="propName">Prop name.</param>
        public static object GetPropValue(this object src, string propName)
        {
            // Returns null when src is null or has no public property with that exact,
            // case-sensitive name.
            return src?.GetType().GetProperty(propName)?.GetValue(src, null);
        }


    }
}
