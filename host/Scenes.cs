public static class MenuScene { public static void Build() { } }
public static class AtmScene { public static void Build() { } }
public static class BankScene { public static void Build() { } }
