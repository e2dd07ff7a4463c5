using System;
using System.IO;
using System.Linq;
using Microsoft.SmallBasic.Library;
using Xunit;

// The tests share the environment variable JOYSTICK_FILE, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SB_Joystick.Tests
{
    /// <summary>
    /// One test per job, through the extension's classes as a Small Basic program calls them. Each test
    /// describes the controller it needs in a device file of its own; raw positions run over 0..65535.
    /// </summary>
    public class JoystickTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own empty temporary
        /// file.
        /// </summary>
        private readonly string m_deviceFile = Path.GetTempFileName();

        private void Attach(params string[] lines)
        {
            File.WriteAllLines(m_deviceFile, lines);
            Environment.SetEnvironmentVariable("JOYSTICK_FILE", m_deviceFile);
        }

        /// <summary>
        /// xUnit calls this after each test. Clearing the variable means the next test starts with
        /// no controller until it calls Attach.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("JOYSTICK_FILE", null);
            File.Delete(m_deviceFile);
        }

        /// <summary>
        /// Comparing text checks what Small Basic receives, including error text that begins with
        /// the exception's type name.
        /// </summary>
        private static string[] Text(params Primitive[] values)
        {
            return values.Select(value => value.ToString()).ToArray();
        }

        [Fact]
        public void AcquireSetsEveryAxisToPlusMinusThousandAndUnacquireReleases()
        {
            // X=0 maps to -1000. Y=65535 maps to -1000 + (65535*2000+32767)/65535 = 1000, and the
            // slider maps the same way.
            Attach("X=0", "Y=65535", "Sliders=65535");
            JoystickForSmallBasicAdvanced.Acquire();
            Assert.Equal(new[] { "-1000", "1000", "1000" }, Text(JoystickForSmallBasicAdvanced.GetX(), JoystickForSmallBasicAdvanced.GetY(), JoystickForSmallBasicAdvanced.GetSlider(0)));
            JoystickForSmallBasicAdvanced.Unacquire();
            Assert.Throws<InvalidOperationException>(() => JoystickForSmallBasicAdvanced.GetX());
        }

        [Fact]
        public void StickPositionAndRotation()
        {
            Attach("X=0", "Y=65535", "Z=32768", "RotationX=16384", "RotationY=49151", "RotationZ=3277");
            // These assume the ±1000 range that Acquire sets. For example, Z=32768 gives -1000 +
            // (65536000+32767)/65535 = -1000 + 1000 = 0, and RotationZ=3277 gives -1000 + 100 =
            // -900.
            string[] expected = { "-1000", "1000", "0", "-500", "500", "-900" };
            JoystickForSmallBasicAdvanced.Acquire();
            Assert.Equal(expected, Text(JoystickForSmallBasicAdvanced.GetX(), JoystickForSmallBasicAdvanced.GetY(), JoystickForSmallBasicAdvanced.GetZ(),
                JoystickForSmallBasicAdvanced.GetXRot(), JoystickForSmallBasicAdvanced.GetYRot(), JoystickForSmallBasicAdvanced.GetZRot()));
            // The property-based class and the method-based classes must agree value for value.
            Assert.Equal(expected, Text(JoystickForSmallBasic.AxisX, JoystickForSmallBasic.AxisY, JoystickForSmallBasic.AxisZ,
                JoystickForSmallBasic.AxisXRotation, JoystickForSmallBasic.AxisYRotation, JoystickForSmallBasic.AxisZRotation));
            Assert.Equal(expected, Text(Joystick.GetX(), Joystick.GetY(), Joystick.GetZ(), Joystick.GetXRot(), Joystick.GetYRot(), Joystick.GetZRot()));
        }

        [Fact]
        public void TorqueForceAccelerationAngularAccelerationAndAngularVelocity()
        {
            Attach("TorqueX=9830", "TorqueY=13107", "TorqueZ=16384", "ForceX=19660", "ForceY=22937", "ForceZ=26214",
                "AccelerationX=29491", "AccelerationY=32768", "AccelerationZ=36044", "AngularAccelerationX=39321", "AngularAccelerationY=42598",
                "AngularAccelerationZ=45874", "AngularVelocityX=49151", "AngularVelocityY=52428", "AngularVelocityZ=55705");
            // Enumerable.Range(-7, 15) yields -7 through 7, so the expected values run from -700
            // to 700 in steps of 100. Each raw value is about 3277 above the last, which is 100 of
            // the 2000-wide range; TorqueX=9830 gives -1000 + 300 = -700.
            string[] expected = Enumerable.Range(-7, 15).Select(step => (step * 100).ToString()).ToArray();
            JoystickForSmallBasicAdvanced.Acquire();
            Assert.Equal(expected, Text(JoystickForSmallBasicAdvanced.GetXTorque(), JoystickForSmallBasicAdvanced.GetYTorque(), JoystickForSmallBasicAdvanced.GetZTorque(),
                JoystickForSmallBasicAdvanced.GetXForce(), JoystickForSmallBasicAdvanced.GetYForce(), JoystickForSmallBasicAdvanced.GetZForce(),
                JoystickForSmallBasicAdvanced.GetXAcceleration(), JoystickForSmallBasicAdvanced.GetYAcceleration(), JoystickForSmallBasicAdvanced.GetZAcceleration(),
                JoystickForSmallBasicAdvanced.GetXAngularAcceleration(), JoystickForSmallBasicAdvanced.GetYAngularAcceleration(), JoystickForSmallBasicAdvanced.GetZAngularAcceleration(),
                JoystickForSmallBasicAdvanced.GetXAngularVelocity(), JoystickForSmallBasicAdvanced.GetYAngularVelocity(), JoystickForSmallBasicAdvanced.GetZAngularVelocity()));
            Assert.Equal(expected, Text(Joystick.GetXTorque(), Joystick.GetYTorque(), Joystick.GetZTorque(), Joystick.GetXForce(), Joystick.GetYForce(), Joystick.GetZForce(),
                Joystick.GetXAcceleration(), Joystick.GetYAcceleration(), Joystick.GetZAcceleration(),
                Joystick.GetXAngularAcceleration(), Joystick.GetYAngularAcceleration(), Joystick.GetZAngularAcceleration(),
                Joystick.GetXAngularVelocity(), Joystick.GetYAngularVelocity(), Joystick.GetZAngularVelocity()));
        }

        [Fact]
        public void ButtonState()
        {
            // A button reads as pressed only where its number is exactly 1.
            Attach("Buttons=0,1");
            JoystickForSmallBasicAdvanced.Acquire();
            Assert.Equal(new[] { "False", "True", "False", "True" }, Text(JoystickForSmallBasicAdvanced.GetButton(0), JoystickForSmallBasicAdvanced.GetButton(1),
                JoystickForSmallBasic.GetButton(0), JoystickForSmallBasic.GetButton(1)));
            // Joystick.GetButton yields a plain bool, so it is asserted directly rather than
            // through Text.
            Assert.False(Joystick.GetButton(0));
            Assert.True(Joystick.GetButton(1));
        }

        [Fact]
        public void SliderPosition()
        {
            // Slider 16384 gives -1000 + 500 = -500, and slider 65535 gives 1000.
            Attach("Sliders=16384,65535");
            JoystickForSmallBasicAdvanced.Acquire();
            Assert.Equal(new[] { "-500", "1000", "-500", "1000", "-500", "1000" }, Text(JoystickForSmallBasicAdvanced.GetSlider(0), JoystickForSmallBasicAdvanced.GetSlider(1),
                JoystickForSmallBasic.GetSlider(0), JoystickForSmallBasic.GetSlider(1), Joystick.GetSlider(0), Joystick.GetSlider(1)));
        }

        [Fact]
        public void PointOfViewHatInDegreesAndMinusOneWhenCentred()
        {
            // The expected values are 27000 divided by 100 (270), while -1 stays -1 for a centred
            // hat.
            Attach("PointOfViewControllers=27000,-1");
            JoystickForSmallBasicAdvanced.Acquire();
            Assert.Equal(new[] { "270", "-1", "270", "-1", "270", "-1" }, Text(JoystickForSmallBasicAdvanced.GetPOV(0), JoystickForSmallBasicAdvanced.GetPOV(1),
                JoystickForSmallBasic.GetPOV(0), JoystickForSmallBasic.GetPOV(1), Joystick.GetPOV(0), Joystick.GetPOV(1)));
        }

        [Fact]
        public void WhatTheControllerHas()
        {
            Attach("X=0", "Y=0", "Sliders=0,0", "Buttons=0,0,0", "PointOfViewControllers=-1,-1", "FirmwareRevision=3");
            string[] expected = { "4", "3", "2", "3" };
            JoystickForSmallBasicAdvanced.Acquire();
            Assert.Equal(expected, Text(JoystickForSmallBasicAdvanced.AxesCount, JoystickForSmallBasicAdvanced.ButtonCount,
                JoystickForSmallBasicAdvanced.POVCount, JoystickForSmallBasicAdvanced.FirmwareRevision));
            Assert.Equal(expected, Text(JoystickForSmallBasic.AxesCount, JoystickForSmallBasic.ButtonCount,
                JoystickForSmallBasic.POVCount, JoystickForSmallBasic.FirmwareRevision));
            Assert.Equal(expected, Text(Joystick.AxesCount, Joystick.ButtonCount, Joystick.POVCount, Joystick.FirmwareRevision));
        }

        [Fact]
        public void NoControllerAttachedIsAnErrorThatSmallBasicGetsAsText()
        {
            Environment.SetEnvironmentVariable("JOYSTICK_FILE", null);
            Assert.Throws<ArgumentOutOfRangeException>(() => JoystickForSmallBasicAdvanced.Acquire());
            Assert.Throws<ArgumentOutOfRangeException>(() => Joystick.GetX());
            Assert.All(Text(JoystickForSmallBasic.AxisX, JoystickForSmallBasic.ButtonCount, JoystickForSmallBasic.GetButton(0)),
                text => Assert.StartsWith("System.ArgumentOutOfRangeException", text));
        }

        [Fact]
        public void IndexPastTheLastIsAnErrorThatSmallBasicGetsAsText()
        {
            Attach("Buttons=0,1", "Sliders=0", "PointOfViewControllers=-1");
            // Each index is one past the last entry: button 2 of two, slider 1 of one, and POV 1
            // of one.
            Assert.Throws<IndexOutOfRangeException>(() => Joystick.GetButton(2));
            Assert.All(Text(JoystickForSmallBasic.GetButton(2), JoystickForSmallBasic.GetSlider(1), JoystickForSmallBasic.GetPOV(1)),
                text => Assert.StartsWith("System.IndexOutOfRangeException", text));
        }
    }
}
