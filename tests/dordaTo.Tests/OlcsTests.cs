// The OLCS graph's rules: the spring position from the sensor's two counts.
public class OlcsTests
{
    [Fact]
    public void Millimeters_FromCounts_FollowTheCubicAndClamp()
    {
        var raw = new Olcs_RawData();

        Assert.Equal(-1, raw.Calculate_Millimeters(500, 500));        // ratio -4 -> -1.49 mm, truncated
        Assert.Equal(294, raw.Calculate_Millimeters(1000, 0));        // clamped at ratio 668
        Assert.Equal(-294, raw.Calculate_Millimeters(0, 1000));
    }
}
