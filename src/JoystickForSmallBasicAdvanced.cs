using System.Collections.Generic;
using System.Linq;
using SlimDX.DirectInput;
using Microsoft.SmallBasic.Library;

namespace SB_Joystick
{
    /// <summary>
    /// This class can be used to add support for Joystics in any SmallBasic application. 
    /// </summary>
    [SmallBasicType]
    public static class JoystickForSmallBasicAdvanced
    {
        /// <summary>
        /// Represents the Joystick.
        /// </summary>
        private static SlimDX.DirectInput.Joystick m_joystickDevice;
        /// <summary>
        /// Enables access to a Joystick found by the underlying framework.
        /// </summary>
        public static void Acquire()
        {
            // Only the first attached game controller is used. With none attached the list stays
            // empty and gamepads[0] throws ArgumentOutOfRangeException to the caller. Each call
            // replaces m_joystickDevice with a new handle.
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput directInput = new DirectInput();
            
            gamepads.AddRange(directInput.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            m_joystickDevice = new SlimDX.DirectInput.Joystick(directInput, gamepads[0].InstanceGuid);
            // The range has to be set before Acquire, because DirectInput refuses to change axis
            // properties on an acquired device.
            SetAxisRange();

            // Acquire the GamePad for use in my application
            m_joystickDevice.Acquire();
        }   
        /// <summary>
        /// Unacquires, the already acquired Device. 
        /// This should be called, for cleanup.
        /// </summary>
        public static void Unacquire()
        {
            // The field still refers to the disposed handle afterwards, so every reading fails
            // until Acquire runs again. Called before any Acquire, the field is null and this
            // throws NullReferenceException.
            m_joystickDevice.Unacquire();
            m_joystickDevice.Dispose();
        }
        #region Private Methods

        /// <summary>
        /// Sets the Axis Range for all available axes.
        /// </summary>
        private static void SetAxisRange()
        {
            // Sliders are axes too, so they get the same range. With -1000..1000, a raw 0 reads
            // -1000, 65535 reads 1000 and 32768 reads 0.
            foreach (DeviceObjectInstance instance in m_joystickDevice.GetObjects())
            {
                // Check if the Device Object is an Axis
                if((instance.ObjectType & ObjectDeviceType.Axis) != 0)
                {
                    // Set the Range of the Axis to 1000 (+/-)
                    m_joystickDevice.GetObjectPropertiesById((int)instance.ObjectType).SetRange(-1000, 1000);
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds only the last state read. Every getter below polls anew, so two getters called in
        /// a row may report different moments.
        /// </summary>
        private static JoystickState js = new JoystickState();
        /// <summary>
        /// This method is use to fetch the current state of the button. 
        /// </summary>
        /// <param name="Index">The index of the Button.</param>
        /// <returns>Returns True/False</returns>
        public static Primitive GetButton(Primitive Index)
        {
            js = m_joystickDevice.GetCurrentState();
            // Index is read as a whole number through Primitive; an index at or past the button
            // count throws IndexOutOfRangeException.
            bool pressed = js.GetButtons().ToArray()[Index];
            // The state goes back as the text "True" or "False", the form Small Basic uses for
            // truth values.
            if (pressed)
                return "True";
            else
                return "False";
        }
        /// <summary>
        /// This method is used to fetch the current state of the Slider.
        /// </summary>
        /// <param name="Index">The index of the Slider.</param>
        /// <returns>Returns the slider position.</returns>
        public static Primitive GetSlider(Primitive Index)
        {
            js = m_joystickDevice.GetCurrentState();
            int[] sliders = js.GetSliders();
            // Already scaled to -1000..1000 by SetAxisRange; an index past the last slider throws
            // IndexOutOfRangeException.
            return sliders[Index];
        }
        /// <summary>
        /// This method is used to fetch the current state of the PointOfView Controller.
        /// </summary>
        /// <param name="Index">The index of the controller.</param>
        /// <returns>Returns PointOfView Controller position.</returns>
        public static Primitive GetPOV(Primitive Index)
        {
            js = m_joystickDevice.GetCurrentState();

            int[] povs = js.GetPointOfViewControllers();
            // Positions come in hundredths of a degree clockwise from north, so 27000 gives 270. A
            // centred hat reports -1, which is kept as it is, since -1 / 100 would give 0, the
            // same as north.
            return (povs[Index] == -1 ? -1 : povs[Index] / 100);
        }
        /// <summary>
        /// Gets current X position of the joystick.
        /// </summary>
        /// <returns>X-Position of Joystick</returns>
        public static Primitive GetX()
        {
            js = m_joystickDevice.GetCurrentState();
            // Every axis getter polls a fresh state and returns a value in the -1000..1000 range
            // that Acquire set.
            return js.X;
        }
        /// <summary>
        /// Gets current Y position of the joystick.
        /// </summary>
        /// <returns>Y-Position of Joystick</returns>
        public static Primitive GetY()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.Y;
        }
        /// <summary>
        /// Gets current Z position of the joystick.
        /// </summary>
        /// <returns>Z-Position of Joystick</returns>
        public static Primitive GetZ()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.Z;
        }
        /// <summary>
        /// Gets current X-Rotation position of the joystick.
        /// </summary>
        /// <returns>X Rotation Position of Joystick</returns>
        public static Primitive GetXRot()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.RotationX;
        }
        /// <summary>
        /// Gets current Y-Rotation position of the joystick.
        /// </summary>
        /// <returns>Y Rotation Position of Joystick</returns>
        public static Primitive GetYRot()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.RotationY;
        }
        /// <summary>
        /// Gets current Z-Rotation position of the joystick.
        /// </summary>
        /// <returns>Z Rotation position of Joystick</returns>
        public static Primitive GetZRot()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.RotationZ;
        }
        /// <summary>
        /// Gets Current Torque of X-Axis
        /// </summary>
        /// <returns>X-Axis Torque</returns>
        public static Primitive GetXTorque()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.TorqueX;
        }
        /// <summary>
        /// Gets Current Torque of Y-Axis
        /// </summary>
        /// <returns>Y-Axis Torque</returns>
        public static Primitive GetYTorque()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.TorqueY;
        }
        /// <summary>
        /// Gets Current Torque of Z-Axis
        /// </summary>
        /// <returns>Z-Axis Torque</returns>
        public static Primitive GetZTorque()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.TorqueZ;
        }
        /// <summary>
        /// Gets Current Force of X-Axis
        /// </summary>
        /// <returns>X-Axis Force</returns>
        public static Primitive GetXForce()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.ForceX;
        }
        /// <summary>
        /// Gets Current Force of Y-Axis
        /// </summary>
        /// <returns>Y-Axis Force</returns>
        public static Primitive GetYForce()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.ForceY;
        }
        /// <summary>
        /// Gets Current Force of Z-Axis
        /// </summary>
        /// <returns>Z-Axis Force</returns>
        public static Primitive GetZForce()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.ForceZ;
        }
        /// <summary>
        /// Gets Current Acceleration of X-Axis
        /// </summary>
        /// <returns>X-Axis Acceleration</returns>
        public static Primitive GetXAcceleration()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AccelerationX;
        }
        /// <summary>
        /// Gets Current Acceleration of Y-Axis
        /// </summary>
        /// <returns>Y-Axis Acceleration</returns>
        public static Primitive GetYAcceleration()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AccelerationY;
        }
        /// <summary>
        /// Gets Current Acceleration of Z-Axis
        /// </summary>
        /// <returns>Z-Axis Acceleration</returns>
        public static Primitive GetZAcceleration()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AccelerationZ;
        }
        /// <summary>
        /// Gets Current Angular Acceleration of X-Axis
        /// </summary>
        /// <returns>X-Axis Angular Acceleration</returns>
        public static Primitive GetXAngularAcceleration()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AngularAccelerationX;
        }
        /// <summary>
        /// Gets Current Angular Acceleration of Y-Axis
        /// </summary>
        /// <returns>Y-Axis Angular Acceleration</returns>
        public static Primitive GetYAngularAcceleration()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AngularAccelerationY;
        }
        /// <summary>
        /// Gets Current Angular Acceleration of Z-Axis
        /// </summary>
        /// <returns>Z-Axis Angular Acceleration</returns>
        public static Primitive GetZAngularAcceleration()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AngularAccelerationZ;
        }
        /// <summary>
        /// Gets Current Angular Velocity of X-Axis
        /// </summary>
        /// <returns>X-Axis Angular Velocity</returns>
        public static Primitive GetXAngularVelocity()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AngularVelocityX;
        }
        /// <summary>
        /// Gets Current Angular Velocity of Y-Axis
        /// </summary>
        /// <returns>Y-axis Angular Velocity.</returns>
        public static Primitive GetYAngularVelocity()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AngularVelocityY;
        }
        /// <summary>
        /// Gets Current Angular Velocity of Z-Axis
        /// </summary>
        /// <returns>Z-Axis Angular Velocity.</returns>
        public static Primitive GetZAngularVelocity()
        {
            js = m_joystickDevice.GetCurrentState();
            return js.AngularVelocityZ;
        }
        /// <summary>
        /// This Property represents the Number of Point Of View Controllers available.
        /// </summary>
        public static Primitive POVCount
        {
            get
            {
                // The counts read the device's capabilities each time and need a handle from
                // Acquire, or the null field throws.
                return m_joystickDevice.Capabilities.PovCount;
            }
        }
        /// <summary>
        /// This Property represents the Number of Axes available on the Joystick.
        /// </summary>
        public static Primitive AxesCount
        {
            get
            {
                // Sliders count as axes here: X, Y and two sliders give 4.
                return m_joystickDevice.Capabilities.AxesCount;
            }
        }
        /// <summary>
        /// This Property represents the Number of Buttons available on the Joystick.
        /// </summary>
        public static Primitive ButtonCount
        {
            get
            {
                return m_joystickDevice.Capabilities.ButtonCount;
            }
        }
        /// <summary>
        /// Represents the Firmware Version of the Joystick.
        /// </summary>
        public static Primitive FirmwareRevision
        {
            get
            {
                return m_joystickDevice.Capabilities.FirmwareRevision.ToString();
            }
        }
    }
}
