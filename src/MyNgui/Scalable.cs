/*
 * Computes a pixel offset from the screen's aspect ratio and shifts UI objects by it. getDiffPos
 * reads Screen.width and Screen.height and builds a ratio whose orientation depends on
 * E_Direction. When that ratio exceeds the detail threshold, it multiplies the excess by a
 * coefficient chosen from the ratio band and E_WidthSize, and stores the result in the shared
 * static fScalableDiffPos. execAdjustPos later reads that static to move an object relative to a
 * named edge. E_Direction and E_WidthSize must therefore be set before getDiffPos, and getDiffPos
 * must run before execAdjustPos.
 */
using UnityEngine;

namespace MyNgui
{
    public class Scalable : MonoBehaviour
    {
        public static bool bScalable;

        /// <summary>
        /// Written by getDiffPos and read by execAdjustPos. It starts at 0, so execAdjustPos leaves
        /// positions unchanged until an offset is stored. The early returns in getDiffPos keep
        /// whatever value was stored before.
        /// </summary>
        public static float fScalableDiffPos;
        private static System.Collections.Generic.Dictionary<string, int> dj;

        /// <summary>
        /// 画像起点に表示
        /// </summary>
        public static float fJudgeScaleVertical = 0.56f;
        /// <summary>
        /// 画像起点の表示
        /// </summary>
        public static float fJudgeScaleDetailVertical = 0.5633188f;
        /// <summary>
        ///画像起点に表示
        /// </summary>
        public static float fJudgeScaleHorizontal = 0.56f;
        /// <summary>
        /// 画像起点の表示
        /// </summary>
        public static float fJudgeScaleDetailHorizontal = 0.5626535f;

        public enum enumDirection
        {
            Vertical = 0,
            Horizontal = 1
        }
        /// <summary>
        /// Chooses whether getDiffPos divides width by height (Vertical, the default zero value) or
        /// height by width, and which coefficient table it consults.
        /// </summary>
        public static enumDirection E_Direction;
        public enum enumWidthSize
        {
            Size640 = 0,
            Size1080 = 1,
            Size1136 = 2,
            Size1920 = 3
        }
        /// <summary>
        /// The vertical table only answers for Size640 and Size1080, and the horizontal table only
        /// for Size1136 and Size1920. Any other pairing yields a coefficient of 0 and so a zero
        /// offset.
        /// </summary>
        public static enumWidthSize E_WidthSize;

        /// <summary>
        /// 縦横比から係数を調べる
        /// </summary>
        /// <param name="fSplitRatio"></param>
        /// <returns></returns>
        public static float getScalableVerticalCoefficient(float fSplitRatio)
        {
            if (0.66f <= fSplitRatio && fSplitRatio <= 0.68f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size640: return 857.5318f;
                    case enumWidthSize.Size1080: return 1451.8114f;
                }
            }
            else if (0.74f <= fSplitRatio && fSplitRatio <= 0.76f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size640: return 756.23267f;
                    case enumWidthSize.Size1080: return 1287.5562f;
                }
            }
            else if (0.59000003f <= fSplitRatio && fSplitRatio <= 0.61f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size640: return 969.88245f;
                    case enumWidthSize.Size1080: return 1635.714f;
                }
            }
            else if (0.61f <= fSplitRatio && fSplitRatio <= 0.63f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size640: return 916.0003f;
                    case enumWidthSize.Size1080: return 1553.8953f;
                }
            }
            else if (0.58f <= fSplitRatio && fSplitRatio <= 0.59999996f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size640: return 961.7992f;
                    case enumWidthSize.Size1080: return 1709.0406f;
                }
            }
            switch (E_WidthSize)
            {
                case enumWidthSize.Size640: return 916.0003f;
                case enumWidthSize.Size1080: return 1553.8953f;
            }
            return 0.0f;
        }

        /// <summary>
        /// Uses the same band lookup as the vertical version, with separate values for the
        /// landscape widths, and logs the ratio it receives on each call.
        /// </summary>
        public static float getScalableHorizontalCoefficient(float fSplitRatio)
        {
            Debug.Log("fSplitRatio => " + fSplitRatio);
            /// 横持ちは0.56対応
            if (0.66f <= fSplitRatio && fSplitRatio <= 0.68f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size1136: return 846.04645f;
                    case enumWidthSize.Size1920: return 1448.2483f;
                }
            }
            else if (0.74f <= fSplitRatio && fSplitRatio <= 0.76f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size1136: return 754.2636f;
                    case enumWidthSize.Size1920: return 1289.1678f;
                }
            }
            else if (0.59000003f <= fSplitRatio && fSplitRatio <= 0.61f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size1136: return 930.6377f;
                    case enumWidthSize.Size1920: return 1633.3508f;
                }
            }
            else if (0.61f <= fSplitRatio && fSplitRatio <= 0.63f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size1136: return 900.6692f;
                    case enumWidthSize.Size1920: return 1555.8206f;
                }
            }
            else if (0.58f <= fSplitRatio && fSplitRatio <= 0.59999996f)
            {
                switch (E_WidthSize)
                {
                    case enumWidthSize.Size1136: return 955.51385f;
                    case enumWidthSize.Size1920: return 1668.8157f;
                }
            }
            switch (E_WidthSize)
            {
                case enumWidthSize.Size1136: return 900.6692f;
                case enumWidthSize.Size1920: return 1555.8206f;
            }
            return 0.0f;
        }

        /// <summary>
        /// Portrait example: at 768 by 1024 the ratio is 0.75. If ToHalfAdjust yields a value in
        /// the 0.74–0.76 band and E_WidthSize is Size640, the excess 0.75 − 0.5633188 = 0.1866812
        /// is multiplied by 756.23267, giving an offset of about 141.17.
        /// </summary>
        public static void getDiffPos()
        {
            if (E_Direction == enumDirection.Vertical)
            {
                float fSplitRatio = (float)Screen.width / (float)Screen.height;
                float fHalfAdjust = (float)MyLibrary.MyMethod.ToHalfAdjust(fSplitRatio, 2);
                // Uses exact float equality with the judge value; on a match the method returns
                // and the stored offset is kept.
                if (fHalfAdjust == fJudgeScaleVertical)
                {
                    return;
                }
                float fScalableTarget;
                // Ratios at or below the detail threshold return without touching
                // fScalableDiffPos, so the subtraction only runs with a positive result.
                if (fJudgeScaleDetailVertical < fSplitRatio)
                {
                    fScalableTarget = fSplitRatio - fJudgeScaleDetailVertical;
                }
                else
                {
                    return;
                }
                // The band comes from the adjusted ratio, while the excess uses the raw ratio.
                float fCoefficient = getScalableVerticalCoefficient(fHalfAdjust);
                fScalableDiffPos = fScalableTarget * fCoefficient;
            }
            else
            {
                float fSplitRatio = (float)Screen.height / (float)Screen.width;
                float fHalfAdjust = (float)MyLibrary.MyMethod.ToHalfAdjust(fSplitRatio, 2);
                if (fHalfAdjust == fJudgeScaleHorizontal)
                {
                    return;
                }
                float fScalableTarget;
                if (fJudgeScaleDetailHorizontal < fSplitRatio)
                {
                    fScalableTarget = fSplitRatio - fJudgeScaleDetailHorizontal;
                }
                else
                {
                    return;
                }
                float fCoefficient = getScalableHorizontalCoefficient(fHalfAdjust);
                fScalableDiffPos = fScalableTarget * fCoefficient;
            }
        }
        /// <summary>
        /// 調整箇所はここで
        /// </summary>
        /// <param name="goObj"></param>
        public static void execAdjustPos(GameObject goObj, string strAdjustType)
        {
            switch (strAdjustType)
            {
                case "Top":
                    goObj.transform.localPosition = new Vector3(goObj.transform.localPosition.x, goObj.transform.localPosition.y - fScalableDiffPos, 0);
                    break;
                case "Under":
                    goObj.transform.localPosition = new Vector3(goObj.transform.localPosition.x, goObj.transform.localPosition.y + fScalableDiffPos, 0);
                    break;
                case "Left":
                    goObj.transform.localPosition = new Vector3(goObj.transform.localPosition.x + fScalableDiffPos, goObj.transform.localPosition.y, 0);
                    break;
                case "Right":
                    goObj.transform.localPosition = new Vector3(goObj.transform.localPosition.x - fScalableDiffPos, goObj.transform.localPosition.y, 0);
                    break;
            }
        }
    }
}
