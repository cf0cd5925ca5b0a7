using System.IO;
using System.Runtime.CompilerServices;
using Galnelin.XML.N470005;
using Xunit;

namespace Galnelin.Settings.Tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void SectionsNodesAndAttributesSurviveSerializeAndLoad()
		{
			Configuration c = new Configuration();
			Node forms = c.CreateKey(c.Root, "forms");
			c.CreateNode(forms, "Formsize", "300, 250");
			Node list = new Node("Form.listView1", "listView1");
			list.AddAttribute("style", "Details");
			Node column = new Node("column");
			column.AddAttribute("index", "0");
			column.AddAttribute("order", "1");
			list.AddNode(column);
			forms.AddNode(list);
			c.CreateKey(c.Root, "webservers");

			Configuration d = new Configuration();
			d.Load(c.Serialize());

			Assert.Equal("300, 250", d.FindNode("forms", "Formsize", false).Value);
			list = d.FindNode(d.FindKeySection("forms"), "Form.listView1", false);
			Assert.Equal("listView1", list.Value);
			Assert.Equal("Details", list.Attributes[0].Value);
			Assert.Equal("1", list.Nodes[0].Attributes[1].Value);
			Node servers = d.FindKeySection("webservers");
			Assert.Equal("", servers.Value);
			Assert.Null(servers.Attributes);
			Assert.Null(servers.Nodes);
		}

		[Fact]
		public void MissesGiveNull()
		{
			Configuration c = new Configuration();
			Node props = c.CreateKey(c.Root, "props");

			Assert.Null(c.FindKeySection("server"));
			Assert.Null(c.FindNode("server", "address", false));
			Assert.Null(c.FindNode("props", "resettime", false));
			Assert.Null(c.FindNode(props, "resettime", false));
		}

		[Fact]
		public void ShippedSettingsFileHasWhatTheProgramsRead()
		{
			Configuration c = new Configuration();
			c.Load(File.ReadAllText(Shipped()));

			Assert.NotNull(c.FindKeySection("forms"));
			foreach (string path in new string[] { "props/resettime", "server/address", "server/port", "server/authenticate", "server/accountname", "server/accountpassword", "server/sender", "server/sendername", "server/timeout", "messaging/batchsize", "messaging/encoding", "remoting/tcpport", "remoting/httpport" })
				Assert.NotNull(c.FindNode(path.Split('/')[0], path.Split('/')[1], false));
			Assert.Equal("False", c.FindKeySection("webservers").Attributes[0].Value);
		}

		static string Shipped([CallerFilePath] string here = "")
		{
			return Path.Combine(Path.GetDirectoryName(here), "../../setup/Galnelin.config");
		}
	}
}
