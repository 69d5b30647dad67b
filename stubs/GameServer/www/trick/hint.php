<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>hint</title></head>
<body><p>hint page</p></body>
</html>
