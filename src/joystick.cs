/*
 * Reads the first attached DirectInput game controller through SlimDX and exposes its axes,
 * buttons, sliders, point-of-view hats and capability counts to Small Basic programs. Each getter
 * in Joystick starts from scratch: it creates a DirectInput object, enumerates attached game
 * controllers, opens the first one, sets axis ranges, acquires it, reads either a state snapshot
 * (kept in js) or the device capabilities, and then releases through UnacquireFirst, Unacquire or
 * both. JoystickForSmallBasic is the layer Small Basic sees; each of its members forwards to
 * Joystick and turns any exception into its text, so a script receives a message string instead of
 * halting. No device handle is kept between calls, so each read reflects whichever controller
 * enumerates first at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SlimDX.DirectInput;
using Microsoft.SmallBasic.Library;

namespace SB_Joystick
{
    /// <summary>
    /// Holds the SlimDX calls. Members taking a Primitive Index use it as an array position after
    /// implicit conversion to int, so an index outside the array throws instead of returning a
    /// default value.
    /// </summary>
    public static class Joystick
    {
        /// <summary>
        /// Last state snapshot taken by any getter. Each state read overwrites it and the getter
        /// returns a field from it straight away, so between calls it holds only the most recent
        /// reading of whichever getter ran last.
        /// </summary>
        static JoystickState js = new JoystickState();

        /// <summary>
        /// Opens the first attached game controller on a new DirectInput object and acquires it;
        /// the Joystick object exists only inside this method.
        /// </summary>
        static void AcquireFirst()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            // AttachedOnly limits enumeration to connected controllers, so with nothing plugged in
            // the list stays empty.
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            // An empty list makes gamepads[0] throw ArgumentOutOfRangeException; the same holds
            // for every getter below, and the Small Basic wrapper turns that exception into text.
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            joystick.Acquire();
        }

        /// <summary>
        /// Opens the first attached controller on its own DirectInput object, acquires it and then
        /// unacquires it. The getters call it after their snapshot; it acts on the device found by
        /// a fresh enumeration rather than on the Joystick object the caller created, and it throws
        /// the same way when no controller is attached.
        /// </summary>
        static void UnacquireFirst()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            joystick.Acquire();
            joystick.Unacquire();
        }

        /// <summary>
        /// Walks every device object the joystick reports and sets a -1000 to 1000 range on each
        /// one flagged as an axis, so axis and slider values come back scaled to that span; a stick
        /// pushed fully to one side reads about -1000 or 1000. Callers run it before Acquire
        /// because DirectInput accepts range changes only while the device is unacquired.
        /// </summary>
        static void SetAxisRange(SlimDX.DirectInput.Joystick joystick)
        {
            foreach (DeviceObjectInstance instance in joystick.GetObjects())
            {
                // ObjectType is a flag set, so the bitwise test picks out axis objects whatever
                // other flags they also carry; buttons and hats fail it and keep their own values.
                if ((instance.ObjectType & ObjectDeviceType.Axis) != 0)
                {
                    joystick.GetObjectPropertiesById((int)instance.ObjectType).SetRange(-1000, 1000);
                }
            }
        }

        /// <summary>
        /// Reports whether button Index is down in a fresh snapshot. Index is zero-based, so 0
        /// means the first button, and an index at or past the array length throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static bool GetButton(Primitive Index)
        {
            bool pressed;
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            // The state is captured into js between Acquire and Unacquire, so the button test
            // below works on data already read and does not need the device to stay acquired.
            js = joystick.GetCurrentState();
            joystick.Unacquire();
            // GetButtons yields one bool per button; ToArray gives an indexable array that the
            // converted Primitive indexes.
            if (js.GetButtons().ToArray()[Index])
            {
                pressed = true;
            }
            else
            {
                pressed = false;
            }
            return pressed;
        }

        /// <summary>
        /// Returns slider Index from a fresh snapshot, in the -1000 to 1000 span set by
        /// SetAxisRange. The slider array is taken out of js before UnacquireFirst runs.
        /// </summary>
        public static int GetSlider(Primitive Index)
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            int[] sliders = js.GetSliders();
            UnacquireFirst();
            return sliders[Index];
        }

        /// <summary>
        /// Returns hat Index as a whole-degree heading. DirectInput reports hats in hundredths of a
        /// degree clockwise from north and -1 when centred; -1 passes through and any other value
        /// is divided by 100 with integer division, so 9000 gives 90, 22500 gives 225 and 4550
        /// gives 45.
        /// </summary>
        public static int GetPOV(Primitive Index)
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            int[] povs = js.GetPointOfViewControllers();
            UnacquireFirst();
            // The -1 test comes first because -1 / 100 is 0 in integer division, which would make
            // a centred hat look the same as one pointing north.
            return povs[Index] == -1 ? -1 : povs[Index] / 100;
        }

        /// <summary>
        /// Returns the X axis from a fresh snapshot. Every axis getter below follows the same
        /// sequence: enumerate, open the first controller, set ranges while unacquired, acquire,
        /// read state into js, call UnacquireFirst, then return one field of js. The field is read
        /// after UnacquireFirst, which does not touch js.
        /// </summary>
        public static int GetX()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.X;
        }
        /// <summary>
        /// Same sequence as GetX, returning the Y axis in the -1000 to 1000 span.
        /// </summary>
        public static int GetY()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.Y;
        }
        /// <summary>
        /// Same sequence as GetX, returning the Z axis in the -1000 to 1000 span.
        /// </summary>
        public static int GetZ()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.Z;
        }
        /// <summary>
        /// Same sequence as GetX, returning rotation about X; rotation axes are axis objects, so
        /// SetAxisRange scales them to the same span as X, Y and Z.
        /// </summary>
        public static int GetXRot()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.RotationX;
        }
        /// <summary>
        /// Same sequence as GetX, returning rotation about Y.
        /// </summary>
        public static int GetYRot()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.RotationY;
        }
        /// <summary>
        /// Same sequence as GetX, returning rotation about Z.
        /// </summary>
        public static int GetZRot()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.RotationZ;
        }
        /// <summary>
        /// Same sequence as GetX, returning the TorqueX field of the snapshot.
        /// </summary>
        public static int GetXTorque()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.TorqueX;
        }
        /// <summary>
        /// Same sequence as GetX, returning the TorqueY field of the snapshot.
        /// </summary>
        public static int GetYTorque()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.TorqueY;
        }
        /// <summary>
        /// Same sequence as GetX, returning the TorqueZ field of the snapshot.
        /// </summary>
        public static int GetZTorque()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.TorqueZ;
        }
        /// <summary>
        /// Same sequence as GetX, returning the ForceX field of the snapshot.
        /// </summary>
        public static int GetXForce()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.ForceX;
        }
        /// <summary>
        /// Same sequence as GetX, returning the ForceY field of the snapshot.
        /// </summary>
        public static int GetYForce()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.ForceY;
        }
        /// <summary>
        /// Same sequence as GetX, returning the ForceZ field of the snapshot.
        /// </summary>
        public static int GetZForce()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.ForceZ;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AccelerationX field of the snapshot.
        /// </summary>
        public static int GetXAcceleration()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AccelerationX;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AccelerationY field of the snapshot.
        /// </summary>
        public static int GetYAcceleration()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AccelerationY;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AccelerationZ field of the snapshot.
        /// </summary>
        public static int GetZAcceleration()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AccelerationZ;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AngularAccelerationX field of the snapshot.
        /// </summary>
        public static int GetXAngularAcceleration()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AngularAccelerationX;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AngularAccelerationY field of the snapshot.
        /// </summary>
        public static int GetYAngularAcceleration()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AngularAccelerationY;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AngularAccelerationZ field of the snapshot.
        /// </summary>
        public static int GetZAngularAcceleration()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AngularAccelerationZ;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AngularVelocityX field of the snapshot.
        /// </summary>
        public static int GetXAngularVelocity()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AngularVelocityX;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AngularVelocityY field of the snapshot.
        /// </summary>
        public static int GetYAngularVelocity()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AngularVelocityY;
        }
        /// <summary>
        /// Same sequence as GetX, returning the AngularVelocityZ field of the snapshot.
        /// </summary>
        public static int GetZAngularVelocity()
        {
            List<DeviceInstance> gamepads = new List<DeviceInstance>();
            DirectInput input = new DirectInput();
            gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
            SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
            SetAxisRange(joystick);
            joystick.Acquire();
            js = joystick.GetCurrentState();
            UnacquireFirst();
            return js.AngularVelocityZ;
        }
        /// <summary>
        /// Counts point-of-view hats from the device capabilities rather than from a state
        /// snapshot, so js is left as it was. Capabilities is read after UnacquireFirst, on the
        /// Joystick object this getter opened.
        /// </summary>
        public static int POVCount
        {
            get
            {
                List<DeviceInstance> gamepads = new List<DeviceInstance>();
                DirectInput input = new DirectInput();
                gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
                SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
                SetAxisRange(joystick);
                joystick.Acquire();
                UnacquireFirst();
                return joystick.Capabilities.PovCount;
            }
        }

        /// <summary>
        /// Counts axis objects from the device capabilities, following the same steps as POVCount
        /// and leaving js unchanged.
        /// </summary>
        public static int AxesCount
        {
            get
            {
                List<DeviceInstance> gamepads = new List<DeviceInstance>();
                DirectInput input = new DirectInput();
                gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
                SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
                SetAxisRange(joystick);
                joystick.Acquire();
                UnacquireFirst();
                return joystick.Capabilities.AxesCount;
            }
        }

        /// <summary>
        /// Unlike the other counts, this one also takes a state snapshot into js and unacquires its
        /// own Joystick before calling UnacquireFirst; the value returned still comes from
        /// Capabilities.
        /// </summary>
        public static int ButtonCount
        {
            get
            {
                List<DeviceInstance> gamepads = new List<DeviceInstance>();
                DirectInput input = new DirectInput();
                gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
                SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
                SetAxisRange(joystick);
                joystick.Acquire();
                js = joystick.GetCurrentState();
                joystick.Unacquire();
                UnacquireFirst();
                return joystick.Capabilities.ButtonCount;
            }
        }

        /// <summary>
        /// Reads the firmware revision number from the capabilities and converts it to text with
        /// ToString, so callers get a string rather than an int.
        /// </summary>
        public static string FirmwareRevision
        {
            get
            {
                List<DeviceInstance> gamepads = new List<DeviceInstance>();
                DirectInput input = new DirectInput();
                gamepads.AddRange(input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly));
                SlimDX.DirectInput.Joystick joystick = new SlimDX.DirectInput.Joystick(input, gamepads[0].InstanceGuid);
                SetAxisRange(joystick);
                joystick.Acquire();
                UnacquireFirst();
                return joystick.Capabilities.FirmwareRevision.ToString();
            }
        }
    }

    /// <summary>
    /// SmallBasicType makes this class visible to Small Basic programs as a library object. Every
    /// member forwards to Joystick inside try/catch and returns the exception's full text on
    /// failure, relying on Primitive's implicit conversions from int and string. A script must
    /// therefore check whether a result is numeric before using it; with no controller attached,
    /// AxisX yields the text of an ArgumentOutOfRangeException.
    /// </summary>
    [SmallBasicType]
    public static class JoystickForSmallBasic
    {
        /// <summary>
        /// Number of axes on the first attached controller, or the exception text.
        /// </summary>
        public static Primitive AxesCount
        {
            get
            {
                try
                {
                    return Joystick.AxesCount;
                }
                catch(Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Number of buttons on the first attached controller, or the exception text.
        /// </summary>
        public static Primitive ButtonCount
        {
            get
            {
                try
                {
                    return Joystick.ButtonCount;
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Number of point-of-view hats on the first attached controller, or the exception text.
        /// </summary>
        public static Primitive POVCount
        {
            get
            {
                try
                {
                    return Joystick.POVCount;
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
        }
        /// <summary>
        /// Whole-degree heading, or -1 when the hat is centred, as Joystick.GetPOV computes it; an
        /// index past the hat array comes back as exception text.
        /// </summary>
        public static Primitive GetPOV (Primitive Index)
        {
            try
            {
                return Joystick.GetPOV(Index);
            }
            catch(Exception ex)
            {
                return ex.ToString();
            }
        }
        /// <summary>
        /// Returns the strings True and False, the forms Small Basic uses for booleans, so the
        /// result can go straight into an If condition. A failure still returns exception text,
        /// which is neither of those.
        /// </summary>
        public static Primitive GetButton(Primitive Index)
        {
            try
            {
                if (Joystick.GetButton(Index))
                {
                    return "True";
                }
                else
                {
                    return "False";
                }
            }
            catch(Exception ex)
            {
                return ex.ToString();
            }
        }
        /// <summary>
        /// Slider value in the -1000 to 1000 span, or the exception text.
        /// </summary>
        public static Primitive GetSlider(Primitive Index)
        {
            try
            {
                return Joystick.GetSlider(Index);
            }
            catch(Exception ex)
            {
                return ex.ToString();
            }
        }
        /// <summary>
        /// X axis in the -1000 to 1000 span. Each read opens and polls the device anew, so reading
        /// AxisX and then AxisY gives values from two separate snapshots, not one.
        /// </summary>
        public static Primitive AxisX
        {
            get
            {
                try
                {
                    return Joystick.GetX();
                }
                catch(Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Y axis in the -1000 to 1000 span, or the exception text.
        /// </summary>
        public static Primitive AxisY
        {
            get
            {
                try
                {
                    return Joystick.GetY();
                }
                catch(Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Z axis in the -1000 to 1000 span, or the exception text.
        /// </summary>
        public static Primitive AxisZ
        {
            get
            {
                try
                {
                    return Joystick.GetZ();
                }
                catch(Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Rotation about X from Joystick.GetXRot, or the exception text.
        /// </summary>
        public static Primitive AxisXRotation
        {
            get
            {
                try
                {
                    return Joystick.GetXRot();
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Rotation about Y from Joystick.GetYRot, or the exception text.
        /// </summary>
        public static Primitive AxisYRotation
        {
            get
            {
                try
                {
                    return Joystick.GetYRot();
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Rotation about Z from Joystick.GetZRot, or the exception text.
        /// </summary>
        public static Primitive AxisZRotation
        {
            get
            {
                try
                {
                    return Joystick.GetZRot();
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Firmware revision as text, or the exception text. Both results are strings, so a failure
        /// can be told apart only by its content.
        /// </summary>
        public static Primitive FirmwareRevision
        {
            get
            {
                try
                {
                    return Joystick.FirmwareRevision;
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
        }
    }
}
