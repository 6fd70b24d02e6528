// Stand-in for the pixel-shader effect library (stubs/): the zoom blur passes the image through
// unchanged, since a ShaderEffect cannot render without a pixel shader.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Effects;

namespace ShaderEffectLibrary
{
    public class ZoomBlurEffect : ShaderEffect
    {
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(ZoomBlurEffect), 0);

        // ps_2_0 bytecode: dcl t0.xy; dcl_2d s0; texld r0, t0, s0; mov oC0, r0.
        private static readonly uint[] PassThroughShader =
        {
            0xFFFF0200, 0x0200001F, 0x80000000, 0xB0030000, 0x0200001F, 0x90000000, 0xA00F0800,
            0x03000042, 0x800F0000, 0xB0E40000, 0xA0E40800, 0x02000001, 0x800F0800, 0x80E40000, 0x0000FFFF
        };

        public ZoomBlurEffect()
        {
            PixelShader = new PixelShader();
            PixelShader.SetStreamSource(new MemoryStream(PassThroughShader.SelectMany(BitConverter.GetBytes).ToArray()));
            UpdateShaderValue(InputProperty);
        }
    }
}
