/*
 * Banner size and screen position choices, numbered from one rather than zero.
 */
using UnityEngine;

    public enum IronSourceBannerSize
    {
        BANNER = 1,
        LARGE_BANNER = 2,
        RECTANGLE_BANNER = 3
    };

    public enum IronSourceBannerPosition
    {
        TOP = 1,
        BOTTOM = 2
    };
