using System;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using EVBEBEX.Protocols.BaseClasses;
using EVBEBEX.Protocols.Arguments;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Value;

namespace EVBEBEX.Protocols.Almaz711
{
    /// <summary>
    /// Создает TCP-сервер для работы с конфигурацией и вычитыванием данных с устройств типа Almaz-711.
    /// </summary>
    public class TcpServer : MainTcpServer
    {
        /// <summary>
        /// Получает тип используемых данных сервером.
        /// </summary>
        public override ProtocolType DataType
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return ProtocolType.Almaz711; }
        }


        /// <summary>
        /// Создает TCP-сервер по умолчанию.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TcpServer() { }

        /// <summary>
        /// Создает TCP-сервер с указанием порта.
        /// </summary>
        /// <param name="port">Порт для сервера.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TcpServer(Int32 port) : base(port) { }

        /// <summary>
        /// Обработчик полученных данных TCP-сервером.
        /// </summary>
        /// <param name="sender">Ссылка на объект SocketServer.</param>
        /// <param name="e">Полученные данные от клиента.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            // Any exception stops the remaining packets and parameters of this message, including
            // their echo replies. It is reported once through the error event with its stack
            // trace.
            try
            {
                // Разделяем прочитанные данные на пакеты.
                string[] packets = PacketHelper.DataSeparator(e.MessageString);

                // Вычитываем возможные параметры.
                foreach (String packet in packets)
                {
                    // Преобразуем пакет к объекту.
                    PacketStructure request = PacketStructure.Build(packet);

                    // A packet that cannot be built is skipped silently and gets no echo reply.
                    if (request != null)
                    {
                        // Разделяем полученные данные.
                        ItemMainPacket[] parameters = PacketHelper.ParsePacket(request).ToArray();

                        for (Int32 paramNumber = 0; paramNumber < parameters.Length; paramNumber++)
                        {
                            // Формируем параметр.
                            ItemMainPacket parameter = parameters[paramNumber];

                            // Null entries from parsing are skipped and are not counted.
                            if (parameter != null)
                            {
                                // Определяем клиента по уникальному ID.
                                SocketValue client = SocketServer.ConnectionList.Find(
                                    (item) => item.SocketID.Equals(e.ClientID));

                                // If the client ID is not in the connection list, the session step
                                // is skipped, but the parameter is still counted and its data
                                // event is still raised.
                                if (client != null)
                                {
                                    // Both calls use the device number from the parameter and the
                                    // ID of the client that sent it. The second call runs only
                                    // when the first returns false.
                                    if (!SessionsManager.Register(parameter.Number, e.ClientID, client.RemoteIP, 0))
                                        SessionsManager.MoveSession(e.ClientID, parameter.Number);
                                }

                                // This counter is raised for every non-null parameter, whether or
                                // not the sending client was found, and before it is checked for
                                // repeats.
                                this.ReceivePacket++;

                                // Обработка параметра.
                                if (GetRepeatFilter().IsRepeat(parameter,
                                    this.FilterTimeout,
                                    this.FilterOnlyMain))
                                {
                                    // Генерация события получения данных.
                                    CallReceiveDataDouble(parameter);
                                }

                                else
                                {
                                    // Генерация события получения данных.
                                    CallReceiveData(parameter);
                                }
                            }
                        }

                        // Подтверждаем прием, если пакет этого требует.
                        if (request.Echo)
                        {
                            // The echo reply is the received raw packet followed by the byte 0x16.
                            // The reply is sent only after every parameter in the packet has been
                            // processed.
                            Byte[] data = Encoding.ASCII.GetBytes(request.RawValue + (char)0x16);

                            // Отправка ответа клиенту.
                            Send(e.ClientID, data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CallErrorMessage(
                    new DataErrorArgs(
                        ex.StackTrace, "TCP-сервер. " + ex.Message));
            }
        }

        /// <summary>
        /// Отсылает HeartBeat-сообщения, если это предусмотрено протоколом общения с СИ.
        /// </summary>
        /// <param name="data">Пакет HeartBeat.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected internal override void SendHeartbeat(Byte[] data)
        {
            // Для Almaz-711 не нужен.
            // Если почему-то данный обработчик был вызван, передаем
            // строчку пакета, чтобы его не было.
            base.SendHeartbeat(new Byte[] { 0x10 });
        }
    }
}
