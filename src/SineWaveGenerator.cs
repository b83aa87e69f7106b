/// <summary>
/// Produces successive sine samples: each GetNextValue returns ampl·sin(2π·freq·t), then advances t
/// from 0 by sample_period_ms/1000 seconds. For example, with freq 50 and a 5 ms period, the second
/// call has t=0.005, giving sin(π/2)·ampl, which is ampl.
/// </summary>
public class SineWaveGenerator {


    double                  freq;
    double                  ampl;
    double                  sample_period_ms;
    double                  current_time;
    System.Collections.Generic.List<float>  debug_buf;


    public  SineWaveGenerator(double _freq, double _ampl, double _sample_period_ms) {
    current_time        = 0.0;
    freq                = _freq;
    ampl                = _ampl;
    sample_period_ms    = _sample_period_ms; 
    debug_buf           = new System.Collections.Generic.List<float>(); }



    public  double GetNextValue() {
    const double PI_2   = System.Math.PI * 2.0d; //6.283185307179586d
    double rv           = System.Math.Sin((freq * PI_2) * current_time) * ampl;

    current_time        = (sample_period_ms / 1000.0d) + current_time;


    return rv; }
}
