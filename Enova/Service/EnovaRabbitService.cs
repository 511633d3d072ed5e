/*
 * Exchanges UTF-8 text messages with a RabbitMQ broker. Host, port and virtual host are fixed at
 * construction, while credentials and queue name come with each call. Every method builds its own
 * ConnectionFactory, opens a connection and a channel, and disposes both before returning, so no
 * connection state carries over between calls. Each step is passed as text, with an Exception
 * object, to _svLog.ZapiszBlad. ReceiveMessage pulls at most one message, and both SendMessage
 * overloads declare the queue as durable before publishing through the default exchange.
 */
using System;
using System.Text;
using RabbitMQ.Client;
using SelroTro.MotoDB;

namespace GALBEVIA.Enova.Service
{
    internal class EnovaRabbitService
    {
        private readonly string _url;
        private readonly int _port;
        private readonly string _vhost;
        private readonly SVLog _svLog;

        internal EnovaRabbitService(string url, int port, string vhost)
        {
            _url = url;
            _port = port;
            _vhost = vhost;
            _svLog = new SVLog();
        }

        /// <summary>
        /// Pulls one message with manual acknowledgement and returns its body, or null when the
        /// queue is empty. The queue is not declared here, so it must already exist on the broker.
        /// </summary>
        internal string ReceiveMessage(string username, string password, string queueName)
        {
            var factory = new ConnectionFactory
            {
                HostName = _url,
                Port = _port,
                VirtualHost = _vhost,
                UserName = username,
                Password = password
            };

            using (var conn = factory.CreateConnection())
            using (var channel = conn.CreateModel())
            {
                _svLog.ZapiszBlad("ReceiveMessage",$"Odbieranie wiadomości z kolejki {queueName}.", new Exception());

                // With autoAck false the message stays unacknowledged until BasicAck below. If
                // anything throws before that point, disposing the channel lets the broker deliver
                // the message again.
                var result = channel.BasicGet(queueName, false);
                if (result != null)
                {
                    _svLog.ZapiszBlad("ReceiveMessage", $"Poprawnie odebrano wiadomość z kolejki {queueName}.", new Exception());

                    var msg = Encoding.UTF8.GetString(result.Body.ToArray());
                    // The decoded body is carried as the Exception message, so the full text
                    // reaches the log.
                    _svLog.ZapiszBlad("ReceiveMessage", $"Poprawnie przetworzono wiadomość z kolejki {queueName}.", new Exception(msg));

                    // With multiple set to false, only this one delivery tag is acknowledged.
                    channel.BasicAck(result.DeliveryTag, false);
                    _svLog.ZapiszBlad("ReceiveMessage", $"Potwierdzono odbieranie wiadomości z kolejki {queueName}.", new Exception());

                    return msg;
                }

                _svLog.ZapiszBlad("ReceiveMessage", $"Nie oddbierano żadnej wiadomości z kolejki {queueName}.", new Exception());
                // Null means the queue was empty, which callers can tell apart from a message
                // whose body is an empty string.
                return null;
            }
        }

        /// <summary>
        /// Publishes one message with publisher confirms; a failed confirm is logged and thrown.
        /// </summary>
        internal void SendMessage(string username, string password, string queueName, string message)
        {
            var factory = new ConnectionFactory {
                                                    HostName = _url,
                                                    Port = _port,
                                                    VirtualHost = _vhost,
                                                    UserName = username,
                                                    Password = password
                                                };
            _svLog.ZapiszBlad("SendMessage",$"Wysyłanie wiadomości do kolejki {queueName}.", new Exception());

            using (var conn = factory.CreateConnection())
            using (var channel = conn.CreateModel())
            {
                // Must come before BasicPublish, because WaitForConfirms only works on a channel
                // in confirm mode.
                channel.ConfirmSelect();

                // The flags mean durable true, exclusive false and autoDelete false. Redeclaring
                // with the same arguments has no effect, but if the queue exists with different
                // arguments the broker closes the channel.
                channel.QueueDeclare(queueName, true, false, false, null);

                var body = Encoding.UTF8.GetBytes(message);
                // The empty exchange name routes by queue name to the queue declared above. Null
                // properties publish with default, non-persistent settings.
                channel.BasicPublish("", queueName, null, body);
                _svLog.ZapiszBlad("SendMessage", $"Wysłano wiadomość do kolejki {queueName}.", new Exception());

                // Blocks until the broker has acked or nacked every publish on this channel. A
                // false result means at least one publish was nacked.
                if (!channel.WaitForConfirms())
                {
                    _svLog.ZapiszBlad("SendMessage", $"Nie udało się potwierdzić wysłania wiadomości do kolejki {queueName}.", new Exception());

                    throw new Exception($"Nie udało się potwierdzić wysłania wiadomości do kolejki {queueName}.");
                }

                _svLog.ZapiszBlad("SendMessage", $"Poprawnie wysłano wiadomość do kolejki {queueName}.", new Exception());
            }
        }

        /// <summary>
        /// Publishes the strings in array order on one channel without confirm mode, so returning
        /// means the client has sent them, not that the broker acknowledged them. An empty array
        /// still declares the queue and logs success.
        /// </summary>
        internal void SendMessage(string username, string password, string queueName, string[] messages)
        {
            var factory = new ConnectionFactory
            {
                HostName = _url,
                Port = _port,
                VirtualHost = _vhost,
                UserName = username,
                Password = password
            };

            using (var conn = factory.CreateConnection())
            using (var channel = conn.CreateModel())
            {
                _svLog.ZapiszBlad("SendMessage", $"Wysyłanie wiadomości do kolejki {queueName}.", new Exception());

                channel.QueueDeclare(queueName, true, false, false, null);
                foreach (string s in messages)
                {
                    byte[] body = Encoding.UTF8.GetBytes(s);
                    channel.BasicPublish("", queueName, null, body);
                }
                _svLog.ZapiszBlad("SendMessage", $"Poprawnie wysłano wiadomości do kolejki {queueName}.", new Exception());
            }
        }
    }
}
