namespace LockNote.Images
{
    using LockNote.Classes;
    using LockNote.Enums;

    /// <summary>
    /// Содержит ссылки для инициализации изображений из приложения.
    /// </summary>
    public static class Images
    {
        /// <summary>
        /// Источник для создания изображения защиты.
        /// </summary>
        public static string LockedImageSource
        {
            get
            {
                // The dark theme (black background) takes the white icon set; every other theme gets
                // the black set.
                if (RunTime.Theme == PhoneThemeType.Black)
                    return "/Images/White/protect.png";
                else
                    return "/Images/Black/protect.png";
            }
        }

        /// <summary>
        /// Источник для создания изображения ссылки.
        /// </summary>
        public static string SharedImageSource
        {
            // Same theme rule as LockedImageSource.
            get
            {
                if (RunTime.Theme == PhoneThemeType.Black)
                    return "/Images/White/share.png";
                else
                    return "/Images/Black/share.png";
            }
        }

        /// <summary>
        /// Источник для создания изображения удаления.
        /// </summary>
        public static string CloseImageSource
        {
            // Same theme rule as LockedImageSource.
            get
            {
                if (RunTime.Theme == PhoneThemeType.Black)
                    return "/Images/White/close.png";
                else
                    return "/Images/Black/close.png";
            }
        }
    }
}
