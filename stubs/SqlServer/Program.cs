class P { static void Main() { System.Console.WriteLine(typeof(MySqlConnector.MySqlConnection)); } }
