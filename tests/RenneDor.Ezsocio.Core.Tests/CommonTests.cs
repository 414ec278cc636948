/*
 * Tests of the core library's shared helpers. They cover configuration values, error-message
 * lookup, JSON serialization of data contracts, settings storage and the way the data-access
 * exception handler is assembled. Member and SiteSettings are minimal subclasses that give the
 * base classes something concrete to work on. MemoryBehavior keeps settings in memory, so the
 * settings test needs no real storage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using RenneDor.Ezsocio.Core.Common;
using RenneDor.Ezsocio.Core.ExceptionHandling;
using RenneDor.Ezsocio.Core.Formaters;
using RenneDor.Ezsocio.Core.Service;
using RenneDor.Ezsocio.Core.Settings;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    /// <summary>
    /// The DataContract and DataMember marks make Name and Age the members the JSON round trip is
    /// checked on.
    /// </summary>
    [DataContract]
    public class Member : BusinessBase
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Age { get; set; }
    }

    public class SiteSettings : SettingsBase
    {
    }

    public class MemoryBehavior : ISettingsBehavior
    {
        /// <summary>
        /// The dictionary is public so a test can inspect exactly what SaveSettings stored under
        /// each id.
        /// </summary>
        public readonly Dictionary<Guid, object> Saved = new Dictionary<Guid, object>();

        public bool SaveSettings(Guid id, object settings)
        {
            // The indexer overwrites an existing id instead of throwing, and the method always
            // reports success.
            Saved[id] = settings;
            return true;
        }

        public object GetSettings(Guid id)
        {
            object settings;
            // An unknown id gives null, which the first GetSettings call in
            // SettingsAreKeptUnderTheirId relies on.
            return Saved.TryGetValue(id, out settings) ? settings : null;
        }
    }

    public class CommonTests
    {
        [Fact]
        public void AppSettingsReadTheirKeys()
        {
            // These expected values come from the test project's configuration file, so changing a
            // key there breaks the matching assert.
            Assert.Equal("RepositoryConnection", AppSettings.ConnectionString);
            Assert.False(AppSettings.SendLetter);
            // A missing key reads as an empty string, not null.
            Assert.Equal("", AppSettings.GetValue("missing"));
            Assert.Equal("noreply@example.org", AppSettings.FromEmailAddress);
            Assert.Equal("localhost", AppSettings.EmailHost);
            Assert.Equal(2525, AppSettings.EmailPort);
            Assert.Equal("mailer", AppSettings.EmailUser);
            Assert.Equal("mail-secret", AppSettings.EmailPassword);
            Assert.True(AppSettings.EnableSSL);
            Assert.Equal("example.org", AppSettings.MainDomain);
            Assert.Equal("zh-CN", AppSettings.DefaultCulture);
            Assert.Equal(1048576, AppSettings.MaxImageSize);
            Assert.Equal(".jpg|.gif|.png", AppSettings.SupportImageType);
            Assert.Equal("Data Source=localhost;Initial Catalog=Ezsocio;User ID=web", Utils.DatabaseConnectionString);
        }

        [Fact]
        public void ErrorMessagesFollowTheirCodes()
        {
            Assert.Equal("图片太大，无法上传", OnoGameErrorMessage.GetErrorMessage(OnoGameErrorMessage.ONO_IMAGE_TOO_LARGE));
            Assert.Equal("修改密码成功", OnoGameErrorMessage.GetErrorMessage(202));
            // A code with no message, such as 12345, falls back to the generic message instead of
            // throwing.
            Assert.Equal("发生未定义错误", OnoGameErrorMessage.GetErrorMessage(12345));
        }

        [Fact]
        public void JsonRoundTripsDataContracts()
        {
            var member = new Member { Name = "李雷", Age = 30 };
            var json = member.ToJSON();
            // The ToJSON extension and JsonFormaterUtils.Serialize must produce identical text for
            // the same object.
            Assert.Equal(json, JsonFormaterUtils.Serialize(member));
            Assert.Contains("\"Age\":30", json);
            Assert.Equal("李雷", JsonFormaterUtils.Deserialize<Member>(json).Name);
            // This round-trips through the generic helper with an explicit UTF-8 encoding,
            // separately from JsonFormaterUtils.
            Assert.Equal(30, JsonFormaterHelper<Member>.Deserialize(JsonFormaterHelper<Member>.Serialize(member), Encoding.UTF8).Age);

            var list = new List<Member> { member, new Member { Name = "Han", Age = 31 } };
            Assert.Equal(2, JsonFormaterUtils.Deserialize<List<Member>>(list.ToJSON()).Count);
            // Assert.Throws<Exception> matches only the exact type, so a null target must throw a
            // plain Exception, not a subclass such as ArgumentNullException.
            Assert.Throws<Exception>(() => ((Member)null).ToJSON());
            Assert.Throws<Exception>(() => ((List<Member>)null).ToJSON());
        }

        [Fact]
        public void SettingsAreKeptUnderTheirId()
        {
            var behavior = new MemoryBehavior();
            var settings = new SiteSettings { SettingsId = Guid.NewGuid(), SettingsBehavior = behavior };
            Assert.Null(settings.GetSettings());
            Assert.True(settings.SaveSettings("theme=Standard"));
            Assert.Equal("theme=Standard", settings.GetSettings());
            Assert.Equal("theme=Standard", behavior.Saved[settings.SettingsId]);
            // A new id on the same behavior finds nothing, so settings are kept apart by
            // SettingsId.
            Assert.Null(new SiteSettings { SettingsId = Guid.NewGuid(), SettingsBehavior = behavior }.GetSettings());
        }

        [Fact]
        public void DataAccessHandlerIsAssembledFromItsConfiguration()
        {
            // This follows the configuration chain. The handler's ConfigurationElementType
            // attribute names its data type, that type's Assembler attribute names the assembler,
            // and the assembler builds the handler.
            var elementType = (ConfigurationElementTypeAttribute)Attribute.GetCustomAttribute(typeof(DataAccessHandler), typeof(ConfigurationElementTypeAttribute));
            var data = (ExceptionHandlerData)Activator.CreateInstance(elementType.ConfigurationType);
            var assemblerType = ((AssemblerAttribute)Attribute.GetCustomAttribute(data.GetType(), typeof(AssemblerAttribute))).AssemblerType;
            var assembler = (IAssembler<IExceptionHandler, ExceptionHandlerData>)Activator.CreateInstance(assemblerType);
            // Null is passed for the builder context and the configuration source.
            var handler = assembler.Assemble(null, data, null, new ConfigurationReflectionCache());
            var error = new InvalidOperationException("db down");
            // Assert.Same requires the handler to return the very exception it was given, not a
            // wrapper.
            Assert.Same(error, handler.HandleException(error, Guid.NewGuid()));
        }
    }
}
