using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace VibroMonitor
{
    /// <summary>
    /// Класс для управления COM-порт
    /// </summary>
    public class SerialControl
    {
        /// <summary>
        /// COM порт
        /// </summary>
        public SerialPort com
        {
            get;
            set;
        }
        /// <summary>
        /// имя порта
        /// </summary>
        public string Port
        {
            get;
            set;
        }
        /// <summary>
        /// Список доступных портов
        /// </summary>
        public string[] PortNames
        {
            get;
            set;
        }
        /// <summary>
        /// Конструктов класса
        /// </summary>
        /// <param name="port">Имя открываемого порта, по умолчанию null, в этом случае будет только проверка доступных портов</param>
        public SerialControl(string port = null)
        {
            // With a name the port is prepared but not opened. Without one, only the available
            // names are listed, and Port stays null.
            if(port != null)
            {
                Port = port;
                com = new SerialPort(port);
            }
            else
            {
                com = new SerialPort();
                PortNames = SerialPort.GetPortNames();
            }
        }
        /// <summary>
        /// Отправка команды в COM-порт
        /// </summary>
        public bool SendCmd(string cmd)
        {
            return false;
        }
        /// <summary>
        /// Открытие COM-порта
        /// </summary>
        public void OpenPort()
        {
            // Reassigning PortName throws if the port is already open, so this runs only on the
            // closed path.
            com.PortName = Port;
            com.BaudRate = 115200;
            // A read ends after half a second when the device sends nothing.
            com.ReadTimeout = 500;
            com.Open();
        }

        public int[] GetData()
        {
            // The first call only opens the port and returns null; data starts on the next call.
            // With a null Port this always returns null.
            if(!com.IsOpen && Port != null)
            {
                OpenPort();
            }
            else if(com.IsOpen)
            {
                // Stale bytes are discarded, so the line read starts at whatever arrives next and
                // may begin mid-line.
                com.DiscardInBuffer();

                List<int> bufList = new List<int>();
                try
                {
                    do
                    {
                        // Reads until byte 10 (line feed) and keeps the terminator in the result.
                        // ReadByte blocks according to the port's ReadTimeout.
                        bufList.Add(com.ReadByte());
                    } while (bufList.LastOrDefault() != 10);
                }
                catch (TimeoutException)
                {
                    // No whole line came in time: nothing is returned, as before the port opens.
                    return null;
                }

                return bufList.ToArray();
            }

            return null;
        }
    }
}
