// Stand-in for access-export-0.2.0.jar, the outside converter that copies an old Access database
// (.mdb/.accdb) into a SQLite file. No Access reader can be had here, so this one takes an input
// that is already a SQLite database holding the Access tables: it copies the input to the output
// path and prints the names of its tables as "Tables: [A, B, C]". On any failure it writes the
// reason to standard error and exits non-zero. It reads the tables with the sqlite3 tool.
import java.io.ByteArrayOutputStream;
import java.nio.charset.StandardCharsets;
import java.nio.file.Files;
import java.nio.file.Path;
import java.nio.file.Paths;
import java.nio.file.StandardCopyOption;

public class AccessExport {
    public static void main(String[] args) {
        try {
            if (args.length != 2) {
                throw new IllegalArgumentException("usage: java -jar access-export-0.2.0.jar <input> <output.db>");
            }
            Path input = Paths.get(args[0]);
            if (!Files.isRegularFile(input)) {
                throw new IllegalArgumentException("input not found: " + input);
            }
            String tables = listTables(input);
            Files.copy(input, Paths.get(args[1]), StandardCopyOption.REPLACE_EXISTING);
            System.out.println("Tables: [" + tables + "]");
        } catch (Exception e) {
            System.err.println(e.getMessage());
            System.exit(1);
        }
    }

    private static String listTables(Path input) throws Exception {
        Process sqlite = new ProcessBuilder("sqlite3", "-readonly", "-batch", input.toString(),
                "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name;")
                .redirectErrorStream(true).start();
        ByteArrayOutputStream output = new ByteArrayOutputStream();
        byte[] buffer = new byte[4096];
        for (int n; (n = sqlite.getInputStream().read(buffer)) > 0; ) {
            output.write(buffer, 0, n);
        }
        String text = new String(output.toByteArray(), StandardCharsets.UTF_8).trim();
        if (sqlite.waitFor() != 0) {
            throw new IllegalStateException("cannot read " + input + ": " + text);
        }
        return String.join(", ", text.isEmpty() ? new String[0] : text.split("\\R"));
    }
}
