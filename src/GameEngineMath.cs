public static class GameEngineMath {
    // Clamps value into the source range, then maps it linearly onto the target range.
    public static float ScaleValueWithSourceClamped(float value, float sourceMin, float sourceMax, float targetMin, float targetMax)
    {
        float amount = System.Math.Clamp((value - sourceMin) / (sourceMax - sourceMin), 0f, 1f);
        return targetMin + amount * (targetMax - targetMin);
    }
}
